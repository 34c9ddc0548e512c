using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class WarriorStateMachine : HeroStateMachine {

	public bool raging;
	
	public void Start () {
		base.Start ();
	}

	public void Update() {
		// While raging, the turn is picked here from the allowed attacks instead of going through
		// the base queueing step.
		if ( raging && currentState == TurnState.ADDTOLIST)
		{
			ChooseAction ();
		} else {
			base.Update ();
		}
	}

	// this skill is pretty usefull, it allows him to deal more damage each round.
	public void Rage(){
		// Each call adds base attack again and halves defense, so repeated rages stack: attack 4
		// becomes 8, then 12, while defense 3 becomes 1.5, then 0.75.
		raging = true;
		hero.currentAtk += hero.baseAtk;
		hero.currentDef /= 2;
	}
	public override void ResetHero(){
		// remove the rage stuff

		hero.theName = "Fighter";
		hero.baseAtk = 4f;
	   hero.baseDef = 3f;
		hero.magic = 1f;
		hero.agility = 2f;
		raging = false;
		base.ResetHero();
	}
	public override void newTurn() {
	}
	public override void activateEffect() {
		BSM.displayMessage (hero.theName + " went into Rage");	
		Rage ();
	}
	#region choosing an action
	// not creating a random attack but an action from a choice list
	public void ChooseAction() {
		BSM.HerosToManage.Add (this.gameObject);

		currentState = TurnState.WAITING;

		// shows the selector of the hero being managed
		this.transform.FindChild ("Selector").gameObject.SetActive (true);

		{
		
		HandleTurn myAttack = new HandleTurn ();
		myAttack.Attacker = hero.theName;
		myAttack.Type = "Hero";
		myAttack.AttackerGameObject = this.gameObject;


		//establish the possible targets
		List<GameObject> randomTargets = new List<GameObject> ();
		for (int i = 0; i < BSM.EnemiesInBattle.Count; i++) {
			if (BSM.EnemiesInBattle [i].transform.position.x == 3f) {
				randomTargets.Add (BSM.EnemiesInBattle [i]);
			}
		}

		// get all attacks in the first or the second row, see if its possible to do as special case
		List<BaseAttack> randomAttack = new List<BaseAttack>();
		bool inFrontRow = false;

		// in the front row only melee attacks are allowed, in the back row only the others
		if (BSM.IniativeOrder [0].Chraracter.transform.position.x != 8f) {
			inFrontRow = true;
		}

		// makes a list of attacks on differing circumstances
		foreach (BaseAttack ba in hero.AttackOptions) {
			// Effect attacks are never picked here.
			if ((ba.effect == false) && (ba.melee == inFrontRow)) {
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
			if ((ba.effect == false) && (ba.melee == inFrontRow)) {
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
			randomAttack.RemoveAll (ba => ba.melee || ba.targets == BaseAttack.Targets.Row);
		}
		// With nothing left, the warrior lets its turn pass.
		if (randomAttack.Count == 0) {
			this.transform.FindChild ("Selector").gameObject.SetActive (false);
			BSM.HerosToManage.Remove (this.gameObject);
			BSM.ReadyforNextCombantant = true;
			return;
		}

		//chooses a random attack out of the allowed attacks
		int num = Random.Range (0, randomAttack.Count);

		//stores the chosen action
		myAttack.chossenAttack = randomAttack [num];
		// Melee and row attacks must aim at a front-row enemy.
		if (myAttack.chossenAttack.melee == true || myAttack.chossenAttack.targets == BaseAttack.Targets.Row) {
			myAttack.AttackersTarget = (randomTargets [Random.Range (0, randomTargets.Count)]);
		} else {
			myAttack.AttackersTarget = this.BSM.EnemiesInBattle [Random.Range (0, this.BSM.EnemiesInBattle.Count)];
		}

		// collects the chosen attack to the list and ends the action
		BSM.CollectActions (myAttack);
			currentState = TurnState.WAITING;
		BSM.clearAttackPanel ();

		// deletes the characters own selection, they are now working on this step
		this.transform.FindChild ("Selector").gameObject.SetActive (false);
		BSM.HerosToManage.Remove (this.gameObject);
	}
	}
	#endregion
}
