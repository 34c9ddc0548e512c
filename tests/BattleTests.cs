using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start's scene through the frame loop, with a fixed seed. The turn order is
// Archer, Enemy_Warrior, Knight, Mage, Enemy_Knight, Warrior, Slime, Slime_2; each test starts
// with the Archer's panel open.
public class BattleTests {
	/// <summary>
	/// The manager that Build returns; every check reads the battle through it and its panels.
	/// </summary>
	readonly BattleStateMachine BSM;
	/// <summary>
	/// Names of the heroes for whom Play clicked Cure, in order; tests compare it to learn whose
	/// turns came up.
	/// </summary>
	readonly List<string> asked = new List<string>();

	public BattleTests() {
		// Drops the objects that the previous test's scene left in the static world; without this,
		// the manager's Awake would also gather the old fighters through FindGameObjectsWithTag.
		Engine.Clear();
		// Seeds the shared generator before anything rolls, so every draw after it repeats from
		// run to run.
		UnityEngine.Random.InitState(7);
		// The default drawEnemies of false gives the fixed line-up that the turn order above
		// assumes; the plain Text stores messages without printing them.
		BSM = BattleScene.Build<Text>();
		// The first frame runs every Awake before any Start, so IniativeOrder is filled before the
		// first Update.
		Engine.Frame(1f / 64);
		// heal is false, so the Archer, first in the order, is left waiting with its panel open
		// instead of curing; each test makes that choice itself.
		Play(() => BSM.AttackPanel.activeSelf, false);
	}

	/// <summary>
	/// GameObject.Find sees active objects only; if none matches, it returns null and the
	/// GetComponent call throws.
	/// </summary>
	static HeroStateMachine Hero(string name) {
		return GameObject.Find(name).GetComponent<HeroStateMachine>();
	}

	static EnemyStateMachine Enemy(string name) {
		return GameObject.Find(name).GetComponent<EnemyStateMachine>();
	}

	/// <summary>
	/// BattleText has no text before the first message; the empty string lets StartsWith and Regex
	/// run from the start.
	/// </summary>
	string Message {
		get { return BSM.BattleText.text ?? ""; }
	}

	/// <summary>
	/// Lists the labels in child order, which is the order in which CreateButton parented the
	/// buttons to the spacer.
	/// </summary>
	static List<string> Labels(Transform spacer) {
		return Enumerable.Range(0, spacer.childCount).Select(i => spacer.GetChild(i).FindChild("Text").GetComponent<Text>().text).ToList();
	}

	static void Click(Transform spacer, string label) {
		int i = Labels(spacer).IndexOf(label);
		// Names the missing label instead of failing later on GetChild(-1).
		Assert.True(i >= 0, "no button " + label);
		spacer.GetChild(i).GetComponent<Button>().onClick.Invoke();
	}

	// Runs frames until done; every hero that is asked meanwhile heals, unless heal is false.
	void Play(Func<bool> done, bool heal = true) {
		// The cap of 50000 frames, about 13 minutes of battle time at 1/64 s, ends a loop whose
		// condition is never met; the assert after it then fails.
		for (int i = 0; i < 50000 && !done(); i++) {
			if (heal && BSM.AttackPanel.activeSelf) {
				// Read before the click, because HeroInputDone removes that hero from
				// HerosToManage as soon as Cure is clicked.
				asked.Add(BSM.HerosToManage[0].name);
				Click(BSM.actionSpacer, "Cure");
			}
			Engine.Frame(1f / 64);
		}
		Assert.True(done());
	}

	void PlayTurn(string hero, string attack, string target) {
		// Cures through every other hero's turn until the named hero's panel is open.
		Play(() => BSM.AttackPanel.activeSelf && BSM.HerosToManage[0].name == hero);
		Click(BSM.actionSpacer, attack);
		// A null target suits a heal, which queues without the enemy panel opening.
		if (target != null) {
			Click(BSM.selectSpacer, target);
		}
	}

	static int Damage(string message) {
		// Takes the first number after "for ": "Archer attacked Slime with Shoot for 7 Damage"
		// gives 7; with no match, the group is empty and int.Parse throws.
		return int.Parse(Regex.Match(message, @"for (\d+)").Groups[1].Value);
	}

	[Fact]
	public void SetUpResetsTheFightersOrdersThemAndBuildsThePanels() {
		HeroStateMachine warrior = Hero("Warrior");
		// Attack 4, defence 3 and HP 150 of 150 are the Warrior's reset values; later tests build
		// on them.
		Assert.Equal(new[] { 4f, 3f, 150f, 150f, 50f }, new[] { warrior.hero.currentAtk, warrior.hero.currentDef, warrior.hero.baseHP, warrior.hero.currentHP, warrior.hero.currentMP });
		// EnemiesInBattle keeps Build's order: front lane 4, front lane 6, back lane 4, back lane
		// 6.
		Assert.Equal(new[] { "Slime", "Enemy_Knight", "Slime_2", "Enemy_Warrior" }, BSM.EnemiesInBattle.Select(e => e.GetComponent<EnemyStateMachine>().enemy.theName));
		Assert.All(BSM.EnemiesInBattle, e => Assert.Equal(e.GetComponent<EnemyStateMachine>().enemy.theName, e.name));
		Assert.Equal(new[] { "Archer", "Enemy_Warrior", "Knight", "Mage", "Enemy_Knight", "Warrior", "Slime", "Slime_2" }, BSM.IniativeOrder.Select(p => p.Chraracter.name));
		HeroPanelStats panel = warrior.HeroPanel.GetComponent<HeroPanelStats>();
		// The Warrior's panel shows the name Fighter, not its object's name.
		Assert.Equal(new[] { "Fighter", "HP: 150 / 150" }, new[] { panel.HeroName.text, panel.HeroHP.text });
		Assert.Equal("HP: 100 / 100", Hero("Archer").HeroPanel.GetComponent<HeroPanelStats>().HeroHP.text);
	}

	[Fact]
	public void PlayersTurnOpensThePanelsAndPerformsTheChoice() {
		Transform selector = GameObject.Find("Archer").transform.FindChild("Selector");
		Assert.True(selector.gameObject.activeSelf);
		Assert.Equal(new[] { "Slash", "Shoot", "Meteor", "Fire Wave", "Lightning", "Cure" }, Labels(BSM.actionSpacer));
		// Very low agility makes the Slime fail to dodge, as the area attack test shows, so the
		// Shoot lands and its damage can be checked.
		Enemy("Slime").enemy.currentAgility = -100;
		Click(BSM.actionSpacer, "Shoot");
		Assert.False(BSM.AttackPanel.activeSelf);
		Assert.True(BSM.EnemySelectPanel.activeSelf);
		Assert.Equal(new[] { "Slime", "Enemy_Knight", "Slime_2", "Enemy_Warrior" }, Labels(BSM.selectSpacer));
		Click(BSM.selectSpacer, "Slime");
		Assert.False(BSM.EnemySelectPanel.activeSelf || selector.gameObject.activeSelf);
		Assert.Empty(BSM.HerosToManage);
		// clearAttackPanel destroys the attack buttons, and Destroy unparents them, so the spacer
		// is empty.
		Assert.Equal(0, BSM.actionSpacer.childCount);
		Play(() => Message.StartsWith("Archer"));
		Assert.Matches(@"^Archer attacked Slime with Shoot for \d+ Damage$", Message);
		// The Slime starts at 50 HP, so a hit for 7 leaves 43.
		Assert.Equal(50 - Damage(Message), Enemy("Slime").enemy.currentHP);
	}

	[Fact]
	public void AnEnemysTurnHurtsAHeroAndItsPanel() {
		EnemyStateMachine warrior = Enemy("Enemy_Warrior");
		// With only Shoot left, the enemy's message must match the single-attack pattern below.
		warrior.enemy.AttackOptions.RemoveAll(a => a.attackName != "Shoot");
		warrior.enemy.MagicAttacks.Clear();
		foreach (GameObject hero in BSM.HeroesInBattle) {
			// Low hero agility keeps Enemy_Warrior's shot from being dodged.
			hero.GetComponent<HeroStateMachine>().hero.currentAgility = -100;
		}
		// The Archer cures so that the turn passes to Enemy_Warrior, second in the order.
		Click(BSM.actionSpacer, "Cure");
		Play(() => Message.StartsWith("Enemy_Warrior"));
		Match hit = Regex.Match(Message, @"^Enemy_Warrior attacked (\w+) with Shoot for (\d+) Damage$");
		Assert.True(hit.Success, Message);
		HeroStateMachine target = BSM.HeroesInBattle.Select(h => h.GetComponent<HeroStateMachine>()).Single(h => h.hero.theName == hit.Groups[1].Value);
		Assert.Equal(target.hero.baseHP - Damage(Message), target.hero.currentHP);
		Assert.Equal("HP: " + target.hero.currentHP + " / " + target.hero.baseHP, target.HeroPanel.GetComponent<HeroPanelStats>().HeroHP.text);
		// The bar shrinks on x once HP falls below base.
		Assert.True(target.HeroPanel.GetComponent<HeroPanelStats>().Progressbar.transform.localScale.x < 1);
	}

	[Fact]
	public void AnAreaAttackNamesTheEnemiesThatItMissed() {
		// Agility 100 makes three enemies dodge and -100 makes Slime_2 take the hit, so the
		// message lists the three misses, joined with commas and "and".
		foreach (string name in new[] { "Slime", "Enemy_Knight", "Enemy_Warrior" }) {
			Enemy(name).enemy.currentAgility = 100;
		}
		Enemy("Slime_2").enemy.currentAgility = -100;
		Click(BSM.actionSpacer, "Meteor");
		// An All attack still asks for a target; Slime is picked, but Meteor aims at every enemy.
		Click(BSM.selectSpacer, "Slime");
		Play(() => Message.StartsWith("Archer"));
		Assert.Matches(@"^Archer attacked all enemies with Meteor for \d+ Damage, but missed: Slime, Enemy_Knight and Enemy_Warrior\.$", Message);
		Assert.Equal(50 - Damage(Message), Enemy("Slime_2").enemy.currentHP);
		// The dodging Slime keeps its full 50 HP.
		Assert.Equal(50, Enemy("Slime").enemy.currentHP);
	}

	[Fact]
	public void AHealNeedsNoTargetAndStopsAtBaseHP() {
		// The Warrior is one short of its base of 150, so a Cure of any size stops at 150, while
		// the Mage at 10 gains the whole roll.
		Hero("Warrior").hero.currentHP = 149;
		Hero("Mage").hero.currentHP = 10;
		Click(BSM.actionSpacer, "Cure");
		Assert.False(BSM.EnemySelectPanel.activeSelf);
		Play(() => Message.StartsWith("Archer"));
		Assert.Matches(@"^Archer Healed all allies for \d+ with Cure$", Message);
		Assert.Equal(150, Hero("Warrior").hero.currentHP);
		Assert.Equal(10 + Damage(Message), Hero("Mage").hero.currentHP);
	}

	[Fact]
	public void AFrontEnemysDeathSwapsRowsRetargetsAndRemovesItsButton() {
		EnemyStateMachine slime = Enemy("Slime"), slime2 = Enemy("Slime_2");
		// One HP and attack 100 make the Slash kill the Slime.
		slime.enemy.currentHP = 1;
		Hero("Archer").hero.currentAtk = 100;
		Click(BSM.actionSpacer, "Slash");
		Click(BSM.selectSpacer, "Slime");
		// Kept so that, after the death, the check below can find this action's target among the
		// living enemies.
		HandleTurn turn = BSM.PerformList[0];
		// A dead enemy's tag becomes DeadEnemy, which also hides it from
		// FindGameObjectsWithTag("Enemy").
		Play(() => slime.gameObject.tag == "DeadEnemy");
		Assert.Equal("Slime is Dead", Message);
		Assert.DoesNotContain(slime.gameObject, BSM.EnemiesInBattle);
		Assert.Contains(turn.AttackersTarget, BSM.EnemiesInBattle);
		Assert.Equal(new[] { "Enemy_Knight", "Slime_2", "Enemy_Warrior" }, Labels(BSM.selectSpacer));
		// Waits until the manager and Slime_2 are both enabled, then checks that Slime_2 stands at
		// the front spot x = 3 and the dead Slime at the back, x = 1, both on lane 4.
		Play(() => BSM.enabled && slime2.enabled);
		Assert.Equal(new[] { 3f, 4f, 1f, 4f }, new[] { slime2.transform.position.x, slime2.transform.position.z, slime.transform.position.x, slime.transform.position.z });
		// The battle goes on to Enemy_Warrior, next after the Archer.
		Play(() => Message.StartsWith("Enemy_Warrior"));
	}

	[Fact]
	public void TwoHeroesFallingAtOnceBothLeaveTheBattle() {
		EnemyStateMachine warrior = Enemy("Enemy_Warrior");
		// Left with Meteor alone and magic 20, Enemy_Warrior strikes every hero at once.
		warrior.enemy.AttackOptions.Clear();
		warrior.enemy.MagicAttacks.RemoveAll(a => a.attackName != "Meteor");
		warrior.enemy.currentMagic = 20;
		foreach (GameObject hero in BSM.HeroesInBattle) {
			hero.GetComponent<HeroStateMachine>().hero.currentAgility = 0;
		}
		// At 1 HP, the Warrior and the Mage both fall to that one Meteor.
		Hero("Warrior").hero.currentHP = 1;
		Hero("Mage").hero.currentHP = 1;
		Click(BSM.actionSpacer, "Cure");
		Play(() => Message.StartsWith("Enemy_Warrior attacked all Heroes"));
		Play(() => GameObject.FindGameObjectsWithTag("DeadHero").Length == 2 && BSM.enabled);
		// Only the living heroes remain, with the Knight ahead of the Archer.
		Assert.Equal(new[] { "Knight", "Archer" }, BSM.HeroesInBattle.Select(h => h.name));
		// The Archer moves up to x = 6 and the dead Warrior back to x = 8; Find still finds the
		// Warrior, so its object stays active.
		Assert.Equal(new[] { 6f, 8f }, new[] { GameObject.Find("Archer").transform.position.x, GameObject.Find("Warrior").transform.position.x });
		// Turns go on with the surviving heroes.
		Play(() => asked.Contains("Knight"));
	}

	[Fact]
	public void AnEnemyWithNoAttackThatItMayUseLetsItsTurnPass() {
		EnemyStateMachine warrior = Enemy("Enemy_Warrior"), knight = Enemy("Enemy_Knight");
		// Kept so that it can be given back once the warrior rages.
		BaseAttack fireWave = warrior.enemy.MagicAttacks.Single(a => a.attackName == "Fire Wave");
		// In the back column, Enemy_Warrior has melee attacks alone.
		warrior.enemy.AttackOptions.RemoveAll(a => !a.melee);
		warrior.enemy.MagicAttacks.Clear();
		knight.enemy.AttackOptions.RemoveAll(a => !a.melee);
		knight.enemy.MagicAttacks.RemoveAll(a => a.targets != BaseAttack.Targets.Row);
		Click(BSM.actionSpacer, "Cure");
		Play(() => asked.Contains("Knight"));
		// With no hero in the front row, Enemy_Knight's melee and row attacks have no target.
		GameObject.Find("Warrior").transform.position = new Vector3(8, 0, 2);
		// With the Warrior, the Knight moves to x = 8, off the x = 6 that the row checks compare.
		GameObject.Find("Knight").transform.position = new Vector3(8, 0, 8);
		Play(() => asked.Contains("Warrior"));
		// Between the Knight and the Warrior, only the Mage is asked; Enemy_Knight's turn leaves
		// no message, so the last one is still the Mage's heal.
		Assert.Equal(new[] { "Knight", "Mage", "Warrior" }, asked);
		Assert.StartsWith("Mage Healed", Message);
		// Nor has a raging Enemy_Warrior's row attack.
		((WarriorEnemyStateMachine)warrior).raging = true;
		warrior.enemy.MagicAttacks.Add(fireWave);
		asked.Clear();
		Play(() => asked.Contains("Knight"));
		// After the Warrior come Slime, Slime_2, Archer, Enemy_Warrior and Knight; the Archer's
		// heal is still the last message, so Enemy_Warrior passed.
		Assert.Equal(new[] { "Archer", "Knight" }, asked);
		Assert.StartsWith("Archer Healed", Message);
	}

	[Fact]
	public void TheLastEnemysDeathWinsAndEndsTheBattle() {
		foreach (GameObject enemy in BSM.EnemiesInBattle) {
			// At 1 HP each, all four enemies can fall to a single Meteor.
			enemy.GetComponent<EnemyStateMachine>().enemy.currentHP = 1;
		}
		Hero("Archer").hero.currentMagic = 100;
		Click(BSM.actionSpacer, "Meteor");
		Click(BSM.selectSpacer, "Slime");
		// The manager sets WIN once EnemiesInBattle is empty.
		Play(() => BSM.battleState == BattleStateMachine.PerformAction.WIN);
		Assert.Equal("The heroes won the battle", Message);
		AssertEnded(BattleStateMachine.PerformAction.WIN);
	}

	[Fact]
	public void TheLastHeroFallingToAMeleeAttackLosesForGood() {
		EnemyStateMachine warrior = Enemy("Enemy_Warrior"), knight = Enemy("Enemy_Knight");
		warrior.enemy.AttackOptions.Clear();
		// Enemy_Warrior keeps only its heal, so it cannot harm the Archer, while Enemy_Knight
		// keeps Slash at attack 500.
		warrior.enemy.MagicAttacks.RemoveAll(a => !a.heal);
		knight.enemy.AttackOptions.RemoveAll(a => a.attackName != "Slash");
		knight.enemy.MagicAttacks.Clear();
		knight.enemy.currentAtk = 500;
		Click(BSM.actionSpacer, "Cure");
		foreach (string name in new[] { "Warrior", "Knight", "Mage" }) {
			// Fells three heroes outside any turn, leaving the Archer alone.
			Hero(name).TakeDamage(1000);
		}
		Play(() => Message.StartsWith("Enemy_Knight"));
		Assert.Matches("^Enemy_Knight attacked Archer with Slash", Message);
		Play(() => BSM.battleState == BattleStateMachine.PerformAction.LOSE);
		Assert.Equal("The enemies won the battle", Message);
		// Waits until the queue is empty and Enemy_Knight is back in PROCESSING, so that
		// AssertEnded starts from a still battle.
		Play(() => BSM.PerformList.Count == 0 && knight.currentState == EnemyStateMachine.TurnState.PROCESSING);
		AssertEnded(BattleStateMachine.PerformAction.LOSE);
	}

	void AssertEnded(BattleStateMachine.PerformAction end) {
		BattleStateMachine.IniativePlacement first = BSM.IniativeOrder[0];
		// 500 frames is nearly 8 s of battle time, in which nothing may change.
		for (int i = 0; i < 500; i++) {
			Engine.Frame(1f / 64);
		}
		Assert.Equal(end, BSM.battleState);
		// asked is never cleared in these tests, so an empty list means no hero was asked at any
		// point in the whole test.
		Assert.Empty(asked);
		Assert.False(BSM.AttackPanel.activeSelf || BSM.EnemySelectPanel.activeSelf);
		// The same entry stays first, so no further turn began.
		Assert.Same(first, BSM.IniativeOrder[0]);
	}

	[Fact]
	public void TheKnightsStanceLastsTwoOfItsTurnsAndDoesNotStack() {
		KnightStateMachine knight = (KnightStateMachine)Hero("Knight");
		PlayTurn("Knight", "Defend", "Slime");
		Play(() => Message == "Knight went into a defensive stance");
		// Defend raises the Knight's defence to 8 and sets its agility to 7.
		Assert.Equal(new[] { 8f, 7f }, new[] { knight.hero.currentDef, knight.hero.currentAgility });
		PlayTurn("Knight", "Cure", null);
		// The stance still holds on the next turn, when the Knight heals.
		Assert.Equal(8, knight.hero.currentDef);
		PlayTurn("Knight", "Defend", "Slime");
		// On the third turn the stance is over: defence is back to 4 as soon as the Knight is
		// asked, before Defend runs again.
		Assert.Equal(4, knight.hero.currentDef);
		Play(() => Message == "Knight went into a defensive stance");
		PlayTurn("Knight", "Defend", "Slime");
		Play(() => Message == "Knight continues his a defensive stance");
		// Defend during the stance keeps 8 instead of adding to it.
		Assert.Equal(new[] { 8f, 7f }, new[] { knight.hero.currentDef, knight.hero.currentAgility });
	}

	[Fact]
	public void TheWarriorsRageRaisesAttackThenItChoosesItsOwnMeleeAttack() {
		WarriorStateMachine warrior = (WarriorStateMachine)Hero("Warrior");
		PlayTurn("Warrior", "Rage", "Slime");
		Play(() => Message == "Fighter went into Rage");
		// Rage takes attack from 4 to 8 and defence from 3 to 1.5.
		Assert.Equal(new[] { 8f, 1.5f }, new[] { warrior.hero.currentAtk, warrior.hero.currentDef });
		asked.Clear();
		Play(() => Regex.IsMatch(Message, "^Fighter (attacked|missed) .* with Slash"));
		// While raging, the Warrior picks Slash itself, so Play never asks for it and its selector
		// stays off.
		Assert.DoesNotContain("Warrior", asked);
		Assert.False(warrior.selector.activeSelf);
		// With no enemy in the front row, its melee attack has no target and its turn passes.
		GameObject.Find("Slime").transform.position = new Vector3(1, 0, 2);
		GameObject.Find("Enemy_Knight").transform.position = new Vector3(1, 0, 8);
		asked.Clear();
		Play(() => asked.Contains("Archer"));
		asked.Clear();
		Play(() => asked.Contains("Archer"));
		// The first Play ends on the Archer's turn; the second then records Knight, Mage and
		// Archer, with no Warrior, since its melee attack has no target.
		Assert.Equal(new[] { "Knight", "Mage", "Archer" }, asked);
		Assert.DoesNotContain(BSM.PerformList, t => t.AttackerGameObject == warrior.gameObject);
	}

	[Fact]
	public void ARagingWarriorLeavesTheHeroThatWaitsForThePlayerAlone() {
		WarriorStateMachine warrior = (WarriorStateMachine)Hero("Warrior");
		warrior.raging = true;
		// Called directly while the Archer waits for the player, it queues the Warrior's action
		// without touching HerosToManage or the Archer's selector.
		warrior.ChooseAction();
		Assert.Same(warrior.gameObject, BSM.PerformList.Single().AttackerGameObject);
		Assert.Equal(new[] { "Archer" }, BSM.HerosToManage.Select(h => h.name));
		Assert.True(GameObject.Find("Archer").transform.FindChild("Selector").gameObject.activeSelf);
		Assert.False(warrior.selector.activeSelf);
	}

	[Fact]
	public void AHerosRandomChooseActionIsQueuedAndPerformed() {
		HeroStateMachine archer = Hero("Archer");
		// The Archer stands in the back row at x = 8, so the action picked at random is never
		// melee.
		archer.ChooseAction();
		HandleTurn turn = BSM.PerformList.Single();
		Assert.Equal("Archer", turn.Attacker);
		Assert.False(turn.chossenAttack.melee);
		// Without heal false, Play would click Cure on the Archer's still-open panel and queue a
		// second action.
		Play(() => BSM.PerformList.Count == 0, false);
		Assert.StartsWith("Archer ", Message);
		Assert.Contains(turn.chossenAttack.attackName, Message);
		// In the back row, with melee attacks alone, it has nothing to choose.
		archer.hero.AttackOptions.RemoveAll(a => !a.melee);
		archer.hero.MagicAttacks.Clear();
		archer.ChooseAction();
		Assert.Empty(BSM.PerformList);
	}
}
