using UnityEngine;
using UnityEngine.UI;

[System.Obsolete]
public class ArcherStateMachine : HeroStateMachine {
	// Use this for initialization
	void Start () {
		
		base.Start ();
	}

	// Update is called once per frame
	void Update () {
        base.Update ();
	}

	/// <summary>
	/// Stats are set before base.ResetHero, which derives HP and MP from them.
	/// </summary>
	public override void ResetHero(){
		hero.theName = "Archer";
		hero.baseAtk = 1f;
		hero.baseDef = 2f;
		hero.magic = 3f;
		hero.agility = 4f;
		base.ResetHero();
	}
}
