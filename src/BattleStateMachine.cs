using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Runs the battle: finds the fighters, gives each its turn in order of agility, lets the player
/// choose a hero's action, hands the queued actions to their attackers one at a time and ends the
/// battle when one side is gone.
/// </summary>
public class BattleStateMachine : MonoBehaviour {
	public enum PerformAction {
		WAIT,
		CHECKALIVE,
		WIN,
		LOSE
	}
	public PerformAction battleState;

	[System.Serializable]
	public class IniativePlacement {
		// The hero code calls a hero's entry PLAYER and the enemy code calls it HERO.
		public enum Type {
			PLAYER,
			HERO = PLAYER,
			ENEMY
		}
		public GameObject Chraracter;
		public Type HE;
	}

	public List<HandleTurn> PerformList = new List<HandleTurn>();
	public List<GameObject> HeroesInBattle = new List<GameObject>();
	public List<GameObject> EnemiesInBattle = new List<GameObject>();
	public List<GameObject> HerosToManage = new List<GameObject>();

	// IniativeOrder[0] is the fighter whose turn it is.
	public List<IniativePlacement> IniativeOrder = new List<IniativePlacement>();
	// The acting fighter's TimeForAction sets it once its action is done.
	public bool ReadyforNextCombantant = true;
	private GameObject lastCombatant;

	public Text BattleText;
	public GameObject AttackPanel;
	public GameObject EnemySelectPanel;
	public GameObject actionButton;
	public Transform actionSpacer;
	public Transform selectSpacer;

	private BaseAttack HeroAttack;
	private List<GameObject> atkBtns = new List<GameObject>();
	private List<GameObject> enemyBtns = new List<GameObject>();

	// Runs before any fighter's Start, so that each hero builds its panel from its reset stats.
	void Awake() {
		HeroesInBattle.AddRange(GameObject.FindGameObjectsWithTag("Hero"));
		EnemiesInBattle.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));
		foreach (GameObject hero in HeroesInBattle) {
			hero.GetComponent<HeroStateMachine>().ResetHero();
			IniativeOrder.Add(new IniativePlacement { Chraracter = hero, HE = IniativePlacement.Type.PLAYER });
		}
		foreach (GameObject enemy in EnemiesInBattle) {
			enemy.GetComponent<EnemyStateMachine>().ResetEnemy();
			IniativeOrder.Add(new IniativePlacement { Chraracter = enemy, HE = IniativePlacement.Type.ENEMY });
		}
		// The fastest acts first; fighters of equal agility keep the order above.
		IniativeOrder = IniativeOrder.OrderByDescending(p => p.HE == IniativePlacement.Type.ENEMY ? p.Chraracter.GetComponent<EnemyStateMachine>().enemy.currentAgility : p.Chraracter.GetComponent<HeroStateMachine>().hero.currentAgility).ToList();
	}

	void Start() {
		AttackPanel.SetActive(false);
		EnemySelectPanel.SetActive(false);
		EnemyButtons();
	}

	void Update() {
		switch (battleState) {
		case (PerformAction.WAIT):
			if (PerformList.Count > 0) {
				TakeAction(PerformList[0]);
			} else if (ReadyforNextCombantant) {
				NextCombatant();
			}
			break;
		case (PerformAction.CHECKALIVE):
			if (HeroesInBattle.Count < 1) {
				battleState = PerformAction.LOSE;
				displayMessage("The enemies won the battle");
			} else if (EnemiesInBattle.Count < 1) {
				battleState = PerformAction.WIN;
				displayMessage("The heroes won the battle");
			} else {
				battleState = PerformAction.WAIT;
			}
			break;
		}

		// The player chooses for the first hero that waits on HerosToManage.
		if (battleState != PerformAction.WIN && battleState != PerformAction.LOSE && HerosToManage.Count > 0 && !AttackPanel.activeSelf && !EnemySelectPanel.activeSelf) {
			HerosToManage[0].transform.FindChild("Selector").gameObject.SetActive(true);
			BaseHero hero = HerosToManage[0].GetComponent<HeroStateMachine>().hero;
			foreach (BaseAttack attack in hero.AttackOptions.Concat(hero.MagicAttacks)) {
				atkBtns.Add(CreateButton(attack.attackName, actionSpacer, () => ChooseAttack(attack)));
			}
			AttackPanel.SetActive(true);
		}
	}

	// Hands the queued action to its attacker, unless the attacker is performing it already.
	void TakeAction(HandleTurn turn) {
		if (turn.Type == "Enemy") {
			EnemyStateMachine ESM = turn.AttackerGameObject.GetComponent<EnemyStateMachine>();
			if (ESM.currentState != EnemyStateMachine.TurnState.ACTION) {
				ESM.TargettoAttack = turn.AttackersTarget;
				ESM.currentState = EnemyStateMachine.TurnState.ACTION;
			}
		} else {
			HeroStateMachine HSM = turn.AttackerGameObject.GetComponent<HeroStateMachine>();
			if (HSM.currentState != HeroStateMachine.TurnState.ACTION) {
				HSM.TargettoAttack = turn.AttackersTarget;
				// A hero's TimeForAction does not start its effect itself.
				if (turn.chossenAttack.effect) {
					HSM.activateEffect();
				}
				HSM.currentState = HeroStateMachine.TurnState.ACTION;
			}
		}
	}

	// The fighter that has just acted goes to the back, and the new first one's turn starts.
	void NextCombatant() {
		if (IniativeOrder[0].Chraracter == lastCombatant) {
			IniativeOrder.Add(IniativeOrder[0]);
			IniativeOrder.RemoveAt(0);
		}
		lastCombatant = IniativeOrder[0].Chraracter;
		ReadyforNextCombantant = false;
		if (IniativeOrder[0].HE == IniativePlacement.Type.ENEMY) {
			EnemyStateMachine ESM = lastCombatant.GetComponent<EnemyStateMachine>();
			ESM.newTurn();
			ESM.currentState = EnemyStateMachine.TurnState.CHOOSEACTION;
		} else {
			HeroStateMachine HSM = lastCombatant.GetComponent<HeroStateMachine>();
			HSM.newTurn();
			HSM.currentState = HeroStateMachine.TurnState.ADDTOLIST;
		}
	}

	public void CollectActions(HandleTurn input) {
		PerformList.Add(input);
	}

	public void cleanIniativeOrder() {
		IniativeOrder.RemoveAll(p => p.HE == IniativePlacement.Type.ENEMY ? p.Chraracter.GetComponent<EnemyStateMachine>().currentState == EnemyStateMachine.TurnState.DEAD : p.Chraracter.GetComponent<HeroStateMachine>().currentState == HeroStateMachine.TurnState.DEAD);
	}

	public void displayMessage(string message) {
		BattleText.text = message;
	}

	GameObject CreateButton(string label, Transform spacer, UnityAction onClick) {
		GameObject button = Instantiate(actionButton);
		button.transform.FindChild("Text").gameObject.GetComponent<Text>().text = label;
		button.GetComponent<Button>().onClick.AddListener(onClick);
		button.transform.SetParent(spacer, false);
		return button;
	}

	// One target button for each enemy in battle; it is built anew when an enemy dies.
	public void EnemyButtons() {
		foreach (GameObject button in enemyBtns) {
			Destroy(button);
		}
		enemyBtns.Clear();
		foreach (GameObject enemy in EnemiesInBattle) {
			enemyBtns.Add(CreateButton(enemy.GetComponent<EnemyStateMachine>().enemy.theName, selectSpacer, () => HeroInputDone(enemy)));
		}
	}

	// A heal needs no target and is queued at once; any other attack asks for an enemy.
	void ChooseAttack(BaseAttack attack) {
		HeroAttack = attack;
		if (attack.heal) {
			HeroInputDone(null);
		} else {
			AttackPanel.SetActive(false);
			EnemySelectPanel.SetActive(true);
		}
	}

	// A click on an enemy, or on a heal, finishes the hero's choice.
	void HeroInputDone(GameObject target) {
		HandleTurn HeroChoice = new HandleTurn();
		HeroChoice.Attacker = HerosToManage[0].GetComponent<HeroStateMachine>().hero.theName;
		HeroChoice.Type = "Hero";
		HeroChoice.AttackerGameObject = HerosToManage[0];
		HeroChoice.chossenAttack = HeroAttack;
		HeroChoice.AttackersTarget = target;
		CollectActions(HeroChoice);
		clearAttackPanel();
		HerosToManage[0].transform.FindChild("Selector").gameObject.SetActive(false);
		HerosToManage.RemoveAt(0);
	}

	public void clearAttackPanel() {
		AttackPanel.SetActive(false);
		EnemySelectPanel.SetActive(false);
		foreach (GameObject button in atkBtns) {
			Destroy(button);
		}
		atkBtns.Clear();
	}
}
