/*
 * Mage hero: ResetHero sets its name and base stats before base.ResetHero derives 50 HP and 200 MP
 * from them.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class MageStateMachine : HeroStateMachine {
	
	void Start () {
		
		base.Start ();
	}

	// Update is called once per frame
	void Update () {
        base.Update ();
	}
	public override void ResetHero(){
		hero.theName = "Mage";
		hero.baseAtk = 2f;
		hero.baseDef = 1f;
		hero.magic = 4f;
		hero.agility = 3f;
		base.ResetHero();
	}
}
