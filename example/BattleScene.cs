using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the battle scene as the editor would hold it. Heroes stand at x = 6 (front) and 8
/// (back), enemies at x = 3 (front) and 1 (back), on the lanes z = 4 and 6.
/// </summary>
public static class BattleScene {
	// The thirteen enemy kinds that a drawn battle chooses from; the knight and the warrior keep
	// their effect attack.
	static readonly System.Action<float, float>[] EnemyKinds = {
		(x, z) => Enemy<ArcherEnemyStateMachine>(x, z, null),
		(x, z) => Enemy<ChickStateMachine>(x, z, null),
		(x, z) => Enemy<ChickletStateMachine>(x, z, null),
		(x, z) => Enemy<CloudStateMachine>(x, z, null),
		(x, z) => Enemy<DeathChickStateMachine>(x, z, null),
		(x, z) => Enemy<DragonStateMachine>(x, z, null),
		(x, z) => Enemy<FoxStateMachine>(x, z, null),
		(x, z) => Enemy<KnightEnemyStateMachine>(x, z, Attack("Defend", 1, BaseAttack.Targets.Single, false, false, true)),
		(x, z) => Enemy<MageEnemyStateMachine>(x, z, null),
		(x, z) => Enemy<SlimeStateMachine>(x, z, null),
		(x, z) => Enemy<SlimeCatStateMachine>(x, z, null),
		(x, z) => Enemy<SlimeDogStateMachine>(x, z, null),
		(x, z) => Enemy<WarriorEnemyStateMachine>(x, z, Attack("Rage", 1, BaseAttack.Targets.Single, false, false, true))
	};

	// With drawEnemies, each enemy spot gets a kind drawn at random; else the fixed line-up below.
	public static BattleStateMachine Build<TText>(bool drawEnemies = false) where TText : Text, new() {
		GameObject canvas = new GameObject("Battle Canvas");
		Child(Child(canvas, "Hero Panel"), "HeroPanalSpacer");

		GameObject heroPanel = new GameObject("HeroPanel");
		HeroPanelStats stats = heroPanel.AddComponent<HeroPanelStats>();
		stats.HeroName = Child(heroPanel, "Name").AddComponent<Text>();
		stats.HeroHP = Child(heroPanel, "HP").AddComponent<Text>();
		stats.Progressbar = Child(heroPanel, "Progressbar").AddComponent<Image>();

		Hero<WarriorStateMachine>(6, 4, heroPanel, Attack("Rage", 1, BaseAttack.Targets.Single, false, false, true));
		Hero<KnightStateMachine>(6, 6, heroPanel, Attack("Defend", 1, BaseAttack.Targets.Single, false, false, true));
		Hero<ArcherStateMachine>(8, 4, heroPanel, null);
		Hero<MageStateMachine>(8, 6, heroPanel, null);
		if (drawEnemies) {
			foreach (float x in new float[] { 3, 1 }) {
				foreach (float z in new float[] { 4, 6 }) {
					EnemyKinds[Random.Range(0, EnemyKinds.Length)](x, z);
				}
			}
		} else {
			Enemy<SlimeStateMachine>(3, 4, null);
			Enemy<KnightEnemyStateMachine>(3, 6, Attack("Defend", 1, BaseAttack.Targets.Single, false, false, true));
			Enemy<SlimeStateMachine>(1, 4, null);
			Enemy<WarriorEnemyStateMachine>(1, 6, Attack("Rage", 1, BaseAttack.Targets.Single, false, false, true));
		}

		// Made after the fighters, so that each frame it updates after them: a fighter's death is
		// handled before the manager checks for the end or starts the next turn.
		BattleStateMachine BSM = new GameObject("BattleManager").AddComponent<BattleStateMachine>();
		BSM.BattleText = Child(canvas, "Battle Text").AddComponent<TText>();
		BSM.AttackPanel = Child(canvas, "Attack Panel");
		BSM.actionSpacer = Child(BSM.AttackPanel, "Spacer").transform;
		BSM.EnemySelectPanel = Child(canvas, "Enemy Select Panel");
		BSM.selectSpacer = Child(BSM.EnemySelectPanel, "Spacer").transform;
		BSM.actionButton = new GameObject("Button");
		BSM.actionButton.AddComponent<Button>();
		Child(BSM.actionButton, "Text").AddComponent<Text>();
		return BSM;
	}

	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	static BaseAttack Attack(string name, float damage, BaseAttack.Targets targets, bool melee, bool magic, bool effect, bool heal = false) {
		return new BaseAttack { attackName = name, attackDamage = damage, targets = targets, melee = melee, magic = magic, effect = effect, heal = heal };
	}

	// Melee and ranged attacks, magic on All, Row and Column, a heal, and an effect if given.
	static void Fighter(GameObject fighter, string tag, float x, float z, BaseClass stats, BaseAttack effect) {
		fighter.tag = tag;
		fighter.transform.position = new Vector3(x, 0, z);
		stats.AttackOptions = new List<BaseAttack> { Attack("Slash", 12, BaseAttack.Targets.Single, true, false, false), Attack("Shoot", 10, BaseAttack.Targets.Single, false, false, false) };
		if (effect != null) {
			stats.AttackOptions.Add(effect);
		}
		stats.MagicAttacks = new List<BaseAttack> { Attack("Meteor", 8, BaseAttack.Targets.All, false, true, false), Attack("Fire Wave", 10, BaseAttack.Targets.Row, false, true, false), Attack("Lightning", 10, BaseAttack.Targets.Column, false, true, false), Attack("Cure", 10, BaseAttack.Targets.All, false, false, false, true) };
	}

	static void Hero<T>(float x, float z, GameObject heroPanel, BaseAttack effect) where T : HeroStateMachine, new() {
		GameObject go = new GameObject(typeof(T).Name.Replace("StateMachine", ""));
		T hero = go.AddComponent<T>();
		hero.hero = new BaseHero();
		hero.HeroPanel = heroPanel;
		hero.selector = Child(go, "Selector");
		Fighter(go, "Hero", x, z, hero.hero, effect);
	}

	// The object bears its prefab's name, as an instance does; ResetEnemy renames it.
	static void Enemy<T>(float x, float z, BaseAttack effect) where T : EnemyStateMachine, new() {
		GameObject go = new GameObject(typeof(T).Name.Replace("StateMachine", "") + "(Clone)");
		T enemy = go.AddComponent<T>();
		enemy.enemy = new BaseEnemy();
		enemy.selector = Child(go, "Selector");
		Fighter(go, "Enemy", x, z, enemy.enemy, effect);
	}
}
