using System;
using UnityEngine;
using UnityEngine.UI;

// Plays the engine's part: builds the battle scene with enemies drawn at random, runs its frames
// until WIN or LOSE, prints each battle message, and clicks the button whose number the player
// types. A frame lasts 1/64 s: walks then land exactly on their spots, which the fighters' row
// checks (x == 6) compare.
BattleStateMachine BSM = BattleScene.Build<PrintedText>(true);
while (BSM.battleState != BattleStateMachine.PerformAction.WIN && BSM.battleState != BattleStateMachine.PerformAction.LOSE) {
	Engine.Frame(1f / 64);
	Transform spacer = BSM.EnemySelectPanel.activeSelf ? BSM.selectSpacer : BSM.AttackPanel.activeSelf ? BSM.actionSpacer : null;
	if (spacer == null) {
		continue;
	}
	Transform panels = GameObject.Find("Battle Canvas").transform.FindChild("Hero Panel").FindChild("HeroPanalSpacer");
	for (int i = 0; i < panels.childCount; i++) {
		HeroPanelStats stats = panels.GetChild(i).GetComponent<HeroPanelStats>();
		Console.WriteLine("  " + stats.HeroName.text + "  " + stats.HeroHP.text);
	}
	Console.WriteLine(BSM.HerosToManage[0].GetComponent<HeroStateMachine>().hero.theName + (spacer == BSM.actionSpacer ? ", choose an attack:" : ", choose a target:"));
	for (int i = 0; i < spacer.childCount; i++) {
		Console.WriteLine("  " + (i + 1) + ") " + spacer.GetChild(i).FindChild("Text").GetComponent<Text>().text);
	}
	int choice;
	do {
		string line = Console.ReadLine();
		if (line == null) {
			return;
		}
		int.TryParse(line, out choice);
	} while (choice < 1 || choice > spacer.childCount);
	spacer.GetChild(choice - 1).GetComponent<Button>().onClick.Invoke();
}

// The battle's message Text, printing each message that it is given.
class PrintedText : Text {
	public override string text {
		get { return base.text; }
		set {
			base.text = value;
			Console.WriteLine(value);
		}
	}
}
