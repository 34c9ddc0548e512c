using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class KnightStateMachine : HeroStateMachine {

	public int roundsOfDefense;

	// Use this for initialization
	void Start () {
		
		base.Start ();
	}

	// Update is called once per frame
	void Update () {
        base.Update ();
	}

	public override void ResetHero(){
		hero.theName = "Knight";
		hero.baseAtk = 1f;
		hero.baseDef = 4f;
		hero.magic = 2f;
		hero.agility = 3f;
		roundsOfDefense = 0;
		base.ResetHero();
	}

	/// <summary>
	/// Counts down the defense rounds and removes the bonus when the count reaches zero.
	/// </summary>
	public override void newTurn() {
		if (roundsOfDefense > 0) {
			roundsOfDefense--;
			if (roundsOfDefense == 0) {
				deActivateDefense ();
			}

		}
	}

	// raises defense and agility by the base defense for two more turns
	public override void activateEffect() {
		// The bonus is only added when no stance is active, so using it again adds time without
		// stacking the stats.
		if (roundsOfDefense == 0) {
			BSM.displayMessage ("Knight went into a defensive stance");
			activateDefense ();
		} else {
			BSM.displayMessage ("Knight continues his a defensive stance");
		}
		// Each use adds two rounds: 2 on the first use, 4 if it is used again right away.
		roundsOfDefense += 2;
	}

	private void activateDefense() {
		hero.currentDef += hero.baseDef;
		hero.currentAgility += hero.baseDef;
	}
	private void deActivateDefense(){
		hero.currentDef -= hero.baseDef;
		hero.currentAgility -= hero.baseDef;
	}
}
