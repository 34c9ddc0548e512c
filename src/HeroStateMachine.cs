/*
 * Drives one hero through a turn-based battle by polling its TurnState each frame and working on
 * lists held by the BattleStateMachine on the object named BattleManager. ChooseAction builds a
 * HandleTurn and hands it to CollectActions; once the state is ACTION, TimeForAction moves the
 * hero, calls DoDamage on the action at PerformList[0], removes it and flags the manager for the
 * next combatant. TakeDamage clamps HP and can switch to DEAD, where the hero leaves the battle
 * lists, its queued actions are dropped or retargeted, and a living character behind it may swap
 * rows with it. Start must run first, because BSM, the panel and startposition are all set there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
[System.Serializable]
public class HeroStateMachine : MonoBehaviour {
	/// <summary>
	/// Set in Start; almost every method reads or writes the manager's lists through it.
	/// </summary>
	protected BattleStateMachine BSM;
	public BaseHero hero;
	public enum TurnState
	{
		PROCESSING,
		ADDTOLIST,
		WAITING,
		ACTION,
		DEAD
	}

	public TurnState currentState;

	protected Image ProgressBar;
	public GameObject selector;
	public GameObject TargettoAttack;

	/// <summary>
	/// Update restarts TimeForAction every frame while in ACTION, so this flag makes all but the
	/// first of those coroutines exit at once.
	/// </summary>
	protected bool actionStarted;
	/// <summary>
	/// Home spot for this hero: x 6 is treated as the front row and x 8 as the back row, and the z
	/// value picks the column.
	/// </summary>
	protected Vector3 startposition;

	protected HeroPanelStats stats;
	public GameObject HeroPanel;
	protected Transform HeroPanelSpacer;

	/// <summary>
	/// Distance per second, since MoveTowardTarget multiplies it by Time.deltaTime.
	/// </summary>
	protected float animSpeed = 10f;

	/// <summary>
	/// Lets the DEAD case run only once, even though Update keeps hitting it every frame.
	/// </summary>
	protected  bool alive = true;
	public bool someoneBehind;

	protected virtual void Start()
	{
		// The spacer must be found before CreateHeroPanel, which parents the new panel to it.
		HeroPanelSpacer = GameObject.Find("Battle Canvas").transform.FindChild("Hero Panel").transform.FindChild("HeroPanalSpacer");
		CreateHeroPanel ();
		startposition = transform.position;
		BSM = GameObject.Find("BattleManager").GetComponent<BattleStateMachine>();
		currentState = TurnState.PROCESSING;
		selector.SetActive (false);
	}
	protected virtual void Update() {
		switch (currentState)
		{
		case (TurnState.ACTION):
            // Starts a coroutine on every frame of ACTION; the actionStarted check inside keeps
            // only one of them running.
            StartCoroutine(TimeForAction());
			break;
		case (TurnState.ADDTOLIST):
			BSM.HerosToManage.Add (this.gameObject);
			// Leaving ADDTOLIST at once means the hero is added to HerosToManage only one time.
			currentState = TurnState.WAITING;
			break;
		case (TurnState.DEAD):
			if (alive) {
				this.gameObject.tag = "DeadHero";
				BSM.HeroesInBattle.Remove (this.gameObject);
				BSM.HerosToManage.Remove (this.gameObject);
				selector.SetActive (false);
				BSM.AttackPanel.SetActive (false);
				BSM.EnemySelectPanel.SetActive (false);


				// The loop starts at 1, which skips PerformList[0], the action being carried out
				// at that moment.
				if (BSM.HeroesInBattle.Count > 0) {
					// remove attacks from the heroes that disappeared
					for (int i = 1; i < BSM.PerformList.Count; i++) {
						if(BSM.PerformList[i].AttackerGameObject == this.gameObject) {
							BSM.PerformList.Remove(BSM.PerformList[i]);
							// After a removal the next item slides into slot i, so stepping back
							// makes sure it is still checked.
							i--;
							continue;
						}
						if (BSM.PerformList[i].AttackersTarget == this.gameObject) {
							// An action aimed at this hero is given a random living hero instead;
							// the integer range leaves out the count, so the index stays valid.
							BSM.PerformList[i].AttackersTarget = BSM.HeroesInBattle[Random.RandomRange(0,BSM.HeroesInBattle.Count)];
						}
					}
				}

				animationDeath ();
				// Looks for a living character standing directly behind this hero, at x 8 and in
				// the same z column.
				for (var c = 0; c < BSM.IniativeOrder.Count; c++) {
					if (BSM.IniativeOrder [c].Chraracter.transform.position.z == (startposition.z) && BSM.IniativeOrder [c].Chraracter.transform.position.x == 8) {
						if (BSM.IniativeOrder [c].HE == BattleStateMachine.IniativePlacement.Type.ENEMY && BSM.IniativeOrder [c].Chraracter.GetComponent<EnemyStateMachine> ().currentState != EnemyStateMachine.TurnState.DEAD) {
							someoneBehind = true;
						} else if (BSM.IniativeOrder [c].HE == BattleStateMachine.IniativePlacement.Type.PLAYER && BSM.IniativeOrder [c].Chraracter.GetComponent<HeroStateMachine> ().currentState != HeroStateMachine.TurnState.DEAD) {
							someoneBehind = true;
						}
					}
				}
				// Only a hero who was in the front row (x 6) swaps places, and only when someone
				// alive stands behind it.
				if (startposition.x == 6 && someoneBehind == true) {
					StartCoroutine (Movement());
					someoneBehind = false;
				}

				BSM.battleState = BattleStateMachine.PerformAction.CHECKALIVE;

				BSM.cleanIniativeOrder ();

				// Set last, so that everything above in this case runs exactly once.
				alive = false;
			}
			break;
		}
		
	}

	protected void UpdateProgressBar(){
		// The fill is the HP fraction: 30 of 60 HP gives an x scale of 0.5, and the clamp keeps
		// any value outside 0 to 1 from stretching or flipping the bar.
		var calc = hero.currentHP / hero.baseHP;
		ProgressBar.transform.localScale = new Vector3 (Mathf.Clamp (calc, 0, 1), ProgressBar.transform.localScale.y, ProgressBar.transform.localScale.z);	} 

	protected IEnumerator Movement()
	{
		// Every combatant and the manager are disabled, so no Update runs while the swap plays
		// out; all of them are enabled again at the end.
		for(var i =0; i<BSM.IniativeOrder.Count;i++){
			if (BSM.IniativeOrder[i].HE == BattleStateMachine.IniativePlacement.Type.ENEMY){
				BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().enabled= false;
			}else{
				BSM.IniativeOrder[i].Chraracter.GetComponent<HeroStateMachine>().enabled= false;
			}
		}
		BSM.enabled = false;
		// Order matters: the dead hero steps out of the way first, the character behind then takes
		// its old front spot, and last the dead hero slides into the back slot.
		yield return StartCoroutine (MoveToBack ());
		for (var a = 0; a < BSM.IniativeOrder.Count; a++) {
			if (BSM.IniativeOrder[a].Chraracter.transform.position.z == (startposition.z) && BSM.IniativeOrder[a].Chraracter.transform.position.x == 8) {

				yield return StartCoroutine (BSM.IniativeOrder[a].Chraracter.GetComponent<HeroStateMachine> ().MoveToFront (startposition));
			}
		}
		yield return StartCoroutine (MoveintoRow ());
		for(var i =0; i<BSM.IniativeOrder.Count;i++){
			if (BSM.IniativeOrder[i].HE == BattleStateMachine.IniativePlacement.Type.ENEMY){
				BSM.IniativeOrder[i].Chraracter.GetComponent<EnemyStateMachine>().enabled= true;
			}else{
				BSM.IniativeOrder[i].Chraracter.GetComponent<HeroStateMachine>().enabled= true;
			}
		}
		BSM.enabled = true;
	}

	protected IEnumerator MoveToBack()
	{
		float sideStep = 0f;
		// A hero at z 6 steps to z 8, and any other steps to z minus 2. For example, from (6, y,
		// 6) it goes to (6, y, 8) and then to (8, y, 8), and MoveintoRow finishes at (8, y, 6).
		if (startposition.z == 6) {
			sideStep = 2.0f;
		} else {
			sideStep = -2.0f;
		}

		Vector3 BackSide = new Vector3 (startposition.x+2f, startposition.y, startposition.z+sideStep);
		Vector3 FrontSide = new Vector3 (startposition.x, startposition.y, startposition.z+sideStep);
		animationMoveToSide ();
		while (MoveTowardTarget (FrontSide)) {	yield return null;	}
		yield return new WaitForSeconds (0.5f);
		animationMoveToBack ();
		while (MoveTowardTarget (BackSide)) {	yield return null;	}
		yield return new WaitForSeconds (0.5f);
	}

	public IEnumerator MoveintoRow()
	{
		Vector3 BackPosition = new Vector3 (startposition.x+2f, startposition.y, startposition.z);
		animationMoveToRow();
		while (MoveTowardTarget(BackPosition)) {	yield return null;	}
		yield return new WaitForSeconds (0.5f);
	}
		
	public IEnumerator MoveToFront(Vector3 FrontPosition)
	{
		animationMoveToFront ();
		while (MoveTowardTarget(FrontPosition)) {	yield return null;	}
		yield return new WaitForSeconds (0.5f);
		// The new spot becomes home, so later attacks return here and later death checks use this
		// row.
		startposition = this.transform.position;
	}

	protected IEnumerator TimeForAction(){
		// The extra coroutines that Update starts while one is already running end here.
		if (actionStarted) {
			yield break;
		}
		actionStarted = true;
		if (BSM.PerformList[0].chossenAttack.melee) {
			Vector3 targetPosition;

			if (BSM.PerformList [0].chossenAttack.targets == BaseAttack.Targets.Row) {
				// A row attack goes to the fixed point (4.5, y, 4.5); any other melee attack stops
				// 1.5 units along x from the target.
				targetPosition = new Vector3 (4.5f, startposition.y, 4.5f);
			} else {
				targetPosition = new Vector3 (TargettoAttack.transform.position.x + 1.5f, startposition.y, TargettoAttack.transform.position.z);
			}
			animationMoveToAttack();
			while (MoveTowardTarget (targetPosition)) {
				yield return null;
			}
		} else if(BSM.PerformList[0].chossenAttack.magic) {
			
		} else if (BSM.PerformList [0].chossenAttack.heal) {
			
		}
		// wait a bit

		yield return new WaitForSeconds(0.5f);


		// do damage
		Vector3 FirstPosition = startposition;
		// Runs only once any melee approach has arrived and the half-second wait is over.
		DoDamage ();

		// animate back to start position
		if(BSM.PerformList[0].chossenAttack.melee) {
			// For melee the hero walks back to FirstPosition; the other kinds of attack only play
			// their animation.
			animationMoveBackFromAttack();
			animationMelee();
			while (MoveTowardTarget (FirstPosition)) {
				yield return null;
			}
		} else if(BSM.PerformList[0].chossenAttack.magic) {
			animationSpell ();
		} else if (BSM.PerformList [0].chossenAttack.heal) {
			animationHeal ();
		} else if (BSM.PerformList [0].chossenAttack.effect) {
			animationEffect ();
		} else {
			animationRanged ();
		}

		// related to the victory or defeat of the Hero, return if end battle
		BSM.PerformList.RemoveAt (0);
		// While the battle is still going, the manager goes back to WAIT and the hero to
		// PROCESSING; after WIN or LOSE the hero is left in WAITING.
		if (BSM.battleState != BattleStateMachine.PerformAction.WIN && BSM.battleState != BattleStateMachine.PerformAction.LOSE){
		BSM.battleState = BattleStateMachine.PerformAction.WAIT;
		currentState = TurnState.PROCESSING;
		} else {
			currentState = TurnState.WAITING;
		}
		// end coroutine
		actionStarted = false;
		// reset BSM
		BSM.ReadyforNextCombantant = true;
	}

	protected bool MoveTowardTarget(Vector3 target){
		// Sets the position one step closer and returns true until the target is reached; Unity's
		// Vector3 != allows a tiny tolerance. At speed 10 and 60 frames per second, each step is
		// about 0.17 units.
		return target != (transform.position = Vector3.MoveTowards(transform.position, target, animSpeed * Time.deltaTime));	}

	public void TakeDamage( float damageAmount){
		// A negative amount heals: the amount is subtracted, so HP goes up, and the healed
		// animation plays.
		hero.currentHP -= damageAmount;
		if (damageAmount >= 0) {
			animationTakeDamage ();
		} else {
			animationHealed ();
		}

		// HP at or below 0 means death. HP above 0 but at most 1, such as 0.4, is raised to 1. HP
		// above baseHP is cut down to baseHP.
		if (hero.currentHP <= 0) {
			hero.currentHP = 0;
			currentState = TurnState.DEAD;
			// Dropped from the order at once, as a dying enemy is, so that a row swap that starts
			// first does not disable it before its death is handled.
			BSM.cleanIniativeOrder ();
		} else if (hero.currentHP <= 1) {
			hero.currentHP = 1;
		} else if (hero.currentHP > hero.baseHP) {
			hero.currentHP = hero.baseHP;
		}
		UpdateHeroPanel ();
	}
	/// <summary>
	/// The kind of attack is read from PerformList[0], not from ba. A melee attack adds an integer
	/// roll from 10 to 49 to currentAtk and checks it against a roll from 1 to 19 plus currentDef.
	/// Any other attack uses currentMagic against currentAgility. For example, 11 against 21 is a
	/// miss.
	/// </summary>
	public bool successfulHit(BaseHero bh, BaseEnemy be, BaseAttack ba) {
		bool hit = false;
		float player;
		float enemy;


		if (BSM.PerformList [0].chossenAttack.melee) {
			player = Random.Range (10, 50) + bh.currentAtk;
			enemy = Random.Range (1, 20) + be.currentDef;
			hit = (player > enemy);

		}
		else if (BSM.PerformList [0].chossenAttack.magic) {
			player = Random.Range (10, 50) + bh.currentMagic;
			enemy = Random.Range (1, 20) + be.currentAgility;
			hit = (player > enemy);

		}
		else {
			player = Random.Range (10, 50) + bh.currentMagic;
			enemy = Random.Range (1, 20) + be.currentAgility;
			hit = (player > enemy);
		}



		return hit;
	}

	protected void DoDamage()
	{
		// Magic attacks use currentMagic as the base, and all others use currentAtk. A random
		// power is added and the total is cut to a whole number: 4 plus 3.7 gives 7.
		float power = Random.Range (1, BSM.PerformList [0].chossenAttack.attackDamage);
		float calc_damage;
		if (BSM.PerformList [0].chossenAttack.melee) {
			calc_damage = hero.currentAtk;
		} else if (BSM.PerformList [0].chossenAttack.magic) {
			calc_damage = hero.currentMagic;
		} else {
			calc_damage = hero.currentAtk;
		}
		float calc_damage2 = calc_damage + power;
		calc_damage2 = (int)calc_damage2;
			// checking if its a ranged attack or melee attack, then deals the damage

		if (BSM.PerformList [0].chossenAttack.heal ) {
			// The amount is negated so that TakeDamage adds it back as healing.
			calc_damage2 = -calc_damage2;
		} 




		if (BSM.PerformList [0].chossenAttack.heal) {
			// Heals are handled only for All, which reaches every hero in battle, and Row, which
			// reaches heroes at x 6.
			if (BSM.PerformList [0].chossenAttack.targets == BaseAttack.Targets.All) {
				foreach (GameObject hero in BSM.HeroesInBattle) {
					hero.GetComponent<HeroStateMachine> ().TakeDamage (calc_damage2);
				}
				BSM.displayMessage (BSM.PerformList [0].Attacker + " Healed all allies for " + (-(int)calc_damage2).ToString () + " with " + BSM.PerformList [0].chossenAttack.attackName);
			
			} else if (BSM.PerformList [0].chossenAttack.targets == BaseAttack.Targets.Row) {
				foreach (GameObject hero in this.BSM.HeroesInBattle) {
					if (hero.transform.position.x == 6) {
						hero.GetComponent<HeroStateMachine> ().TakeDamage (calc_damage2);
					}
				}
				BSM.displayMessage (BSM.PerformList [0].Attacker + " healed the front row of Allies for " + (-(int)calc_damage2).ToString () + " with " + BSM.PerformList [0].chossenAttack.attackName);
			}
		} else {
			List<string> MissedEnemies = new List<string> ();

			// Each enemy gets its own hit roll; the names of those missed are collected for the
			// message.
			if (BSM.PerformList [0].chossenAttack.targets == BaseAttack.Targets.All) {

				foreach (GameObject tempEnemy in this.BSM.EnemiesInBattle) {
					if (successfulHit (BSM.PerformList [0].AttackerGameObject.GetComponent<HeroStateMachine> ().hero, tempEnemy.GetComponent<EnemyStateMachine> ().enemy, BSM.PerformList [0].chossenAttack)) {
						tempEnemy.GetComponent<EnemyStateMachine> ().TakeDamage (calc_damage2);
					} else {
						MissedEnemies.Add (tempEnemy.GetComponent<EnemyStateMachine> ().enemy.theName);
					}
				}

				string tempstring = "";
				tempstring += BSM.PerformList [0].Attacker + " attacked all enemies with " + BSM.PerformList [0].chossenAttack.attackName + " for " + (int)calc_damage2 + " Damage";
				if (MissedEnemies.Count > 0) {
					tempstring += ", but missed: ";
					// Names are joined as in "A, B and C": every index up to count-3 gets a comma,
					// the second to last gets " and ", and the last gets nothing.
					for (int i = 0; i < MissedEnemies.Count; i++) {
						tempstring += MissedEnemies [i];
						if (i <= MissedEnemies.Count - 3) {
							tempstring += ", ";
						} else if (i == MissedEnemies.Count - 2) {
							tempstring += " and ";
						}
					}
				}
				tempstring += ".";
				BSM.displayMessage (tempstring);
			} else if (BSM.PerformList [0].chossenAttack.targets == BaseAttack.Targets.Row) {
				
				foreach (GameObject tempEnemy in this.BSM.EnemiesInBattle) {
					// x 3 is the enemy front row, the same test ChooseAction uses to find melee
					// targets.
					if (tempEnemy.transform.position.x == 3) {
						if (successfulHit (BSM.PerformList [0].AttackerGameObject.GetComponent<HeroStateMachine> ().hero, tempEnemy.GetComponent<EnemyStateMachine> ().enemy, BSM.PerformList [0].chossenAttack)) {
							tempEnemy.GetComponent<EnemyStateMachine> ().TakeDamage (calc_damage2);
						} else {
							MissedEnemies.Add (tempEnemy.GetComponent<EnemyStateMachine> ().enemy.theName);
						}
					}
				}
				string tempstring = "";
				tempstring += BSM.PerformList [0].Attacker + " attacked the front row of enemies with " + BSM.PerformList [0].chossenAttack.attackName + " for " + (int)calc_damage2 + " Damage";
				if (MissedEnemies.Count > 0) {
					tempstring += ", but missed: ";
					for (int i = 0; i < MissedEnemies.Count; i++) {
						tempstring += MissedEnemies [i];
						if (i <= MissedEnemies.Count -3) {
							tempstring += ", ";
						} else if ( i == MissedEnemies.Count-2) {
							tempstring += " and ";
						}
					}
				}
				tempstring += ".";
				BSM.displayMessage (tempstring);
			} 
			else if (BSM.PerformList [0].chossenAttack.targets == BaseAttack.Targets.Column) {

				foreach (GameObject tempEnemy in this.BSM.EnemiesInBattle) {
					// Hits every enemy in the same z column as the chosen target.
					if (tempEnemy.transform.position.z == BSM.PerformList [0].AttackersTarget.GetComponent<EnemyStateMachine> ().transform.position.z) {
						if (successfulHit (BSM.PerformList [0].AttackerGameObject.GetComponent<HeroStateMachine> ().hero, tempEnemy.GetComponent<EnemyStateMachine> ().enemy, BSM.PerformList [0].chossenAttack)) {
							tempEnemy.GetComponent<EnemyStateMachine> ().TakeDamage (calc_damage2);
						} else {
							MissedEnemies.Add (tempEnemy.GetComponent<EnemyStateMachine> ().enemy.theName);
						}
					}
				}
				string tempstring = "";
				tempstring += BSM.PerformList [0].Attacker + " attacked " + BSM.PerformList[0].AttackersTarget.name + "'s column of enemies with " + BSM.PerformList [0].chossenAttack.attackName + " for " + (int)calc_damage2 + " Damage";
				if (MissedEnemies.Count > 0) {
					tempstring += ", but missed: ";
					for (int i = 0; i < MissedEnemies.Count; i++) {
						tempstring += MissedEnemies [i];
						if (i <= MissedEnemies.Count - 3) {
							tempstring += ", ";
						} else if (i == MissedEnemies.Count - 2) {
							tempstring += " and ";
						}
					}
				}
				tempstring += ".";
				BSM.displayMessage (tempstring);
			} else {
				// Damage goes to TargettoAttack, while the message names the action's
				// AttackersTarget.
				if (successfulHit (BSM.PerformList [0].AttackerGameObject.GetComponent<HeroStateMachine> ().hero, TargettoAttack.GetComponent<EnemyStateMachine> ().enemy, BSM.PerformList [0].chossenAttack)) {
					TargettoAttack.GetComponent<EnemyStateMachine> ().TakeDamage (calc_damage2);
					BSM.displayMessage (BSM.PerformList [0].Attacker + " attacked " + BSM.PerformList [0].AttackersTarget.GetComponent<EnemyStateMachine> ().enemy.theName + " with " + BSM.PerformList [0].chossenAttack.attackName + " for " + (int)calc_damage2 + " Damage");
				} else {
					BSM.displayMessage (BSM.PerformList [0].Attacker + " missed " + BSM.PerformList [0].AttackersTarget.GetComponent<EnemyStateMachine> ().enemy.theName + " with " + BSM.PerformList[0].chossenAttack.attackName);
				}
			}
			for (int i = 0; i < MissedEnemies.Count; i++) {
				MissedEnemies.RemoveAt (0);
			}
			MissedEnemies.Clear ();
		}
	}

	protected void CreateHeroPanel(){
		// The prefab reference is replaced by the new clone, so later code edits the panel on
		// screen and not the prefab.
		HeroPanel = Instantiate(HeroPanel);
		stats = HeroPanel.GetComponent<HeroPanelStats>();
		stats.HeroName.text = hero.theName;
		ProgressBar = stats.Progressbar;
		UpdateHeroPanel ();
		// Passing false keeps the panel's local layout values as they are under the spacer.
		HeroPanel.transform.SetParent(HeroPanelSpacer,false);
	}
		
	protected void UpdateHeroPanel(){
		stats.HeroHP.text = "HP: " + (int)hero.currentHP + " / " + hero.baseHP;
		UpdateProgressBar ();
	}

	// creates a random attack
	public void ChooseAction() {
		// Builds an action with a random attack and target, picked from what the hero's row and
		// the enemy front row allow.
		HandleTurn myAttack = new HandleTurn ();
		myAttack.Attacker = hero.theName;
		myAttack.Type = "Hero";
		myAttack.AttackerGameObject = this.gameObject;
		List<BaseAttack> randomAttack = new List<BaseAttack>();
		List<GameObject> randomTargets = new List<GameObject> ();

		//check wich enemies are in front row
		for (int i = 0; i < BSM.EnemiesInBattle.Count; i++) {
			if (BSM.EnemiesInBattle [i].transform.position.x == 3f) {
				randomTargets.Add (BSM.EnemiesInBattle [i]);
			}
		}
		
		// get all attacks in the first or the second row, see if its possible to do as special case
		foreach (BaseAttack ba in hero.AttackOptions) {
			// Reads the position of IniativeOrder[0]: at x 8 (back row) only non-melee attacks are
			// kept; otherwise row attacks are left out when exactly one enemy stands in front.
			if (BSM.IniativeOrder [0].Chraracter.transform.position.x == 8f) {
				if (ba.melee != true) {
					randomAttack.Add (ba);
				}
			} else {
				if (randomTargets.Count == 1) {
					if (ba.targets != BaseAttack.Targets.Row) {
						randomAttack.Add (ba);
					}
				} else {
					randomAttack.Add (ba);
				}
			}
		}
		foreach (BaseAttack ba in hero.MagicAttacks ) {
			if (BSM.IniativeOrder [0].Chraracter.transform.position.x == 8f) {
				if (ba.melee != true) {
					randomAttack.Add (ba);
				}
			} else {
				if (randomTargets.Count == 1) {
					if (ba.targets != BaseAttack.Targets.Row) {
						randomAttack.Add (ba);
					}
				} else {
					randomAttack.Add (ba);
				}
			}	
		}

		// Melee and row attacks need an enemy in the front row.
		if (randomTargets.Count == 0) {
			// Drops attacks that have nothing in front to hit, so the target pick below never
			// indexes an empty list.
			randomAttack.RemoveAll (ba => ba.melee || ba.targets == BaseAttack.Targets.Row);
		}
		// With no attack left, the hero lets its turn pass.
		if (randomAttack.Count == 0) {
			// Marks the turn as over without sending any action to the manager.
			BSM.ReadyforNextCombantant = true;
			return;
		}
		// The integer range leaves out the count, so the index is always valid.
		int num = Random.Range (0, randomAttack.Count);

		myAttack.chossenAttack = randomAttack [num];

		//chooses a random target out of the remaining targets
		if (myAttack.chossenAttack.melee == true || myAttack.chossenAttack.targets == BaseAttack.Targets.Row) {
			// Melee and row attacks aim at a front-row enemy; any other attack aims at any enemy
			// in battle.
			myAttack.AttackersTarget = (randomTargets [Random.Range (0, randomTargets.Count)]);
		} else {
			myAttack.AttackersTarget = this.BSM.EnemiesInBattle [Random.Range (0, this.BSM.EnemiesInBattle.Count)];
		}

	BSM.CollectActions(myAttack);
	}
	public virtual void activateEffect() {
	}
	/// <summary>
	/// Subclasses set the base stats first and then call this. Current stats are copied from them,
	/// HP is defence times 50 and MP is magic times 50; a knight with defence 4 gets 200 HP.
	/// </summary>
	public virtual void ResetHero(){
		hero.currentAtk = hero.baseAtk;
		hero.currentDef = hero.baseDef;
		hero.currentMagic = hero.magic;
		hero.currentAgility = hero.agility;
		hero.baseHP = hero.currentDef*50;
		hero.currentHP = hero.baseHP;
		hero.baseMP = hero.magic*50;
		hero.currentMP = hero.baseMP;
	}

	public virtual void newTurn() {
	}
	/// <summary>
	/// These hooks do nothing here; subclasses override them to play their own animations.
	/// </summary>
	public virtual void animationMoveToSide(){
	}
	public virtual void animationMoveToBack(){
	}
	public virtual void animationMoveToFront(){
	}
	public virtual void animationMoveToRow(){
	}
	public virtual void animationMoveToAttack(){
	}
	public virtual void animationMoveBackFromAttack(){
	}
	public virtual void animationSpell(){
	}
	public virtual void animationRanged(){
	}
	public virtual void animationMelee(){
	}
	public virtual void animationHeal(){
	}
	public virtual void animationEffect(){
	}

	public virtual void animationTakeDamage(){
	}

	public virtual void animationHealed(){
	}

	public virtual void animationDeath(){
	}
}
