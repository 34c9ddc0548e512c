using System.Collections.Generic;

/// <summary>
/// The stats and attacks that heroes and enemies share; ResetHero and ResetEnemy derive the
/// current values and HP and MP from the base ones.
/// </summary>
[System.Serializable]
public class BaseClass {
	public string theName;

	public float baseHP;
	public float currentHP;

	public float baseMP;
	public float currentMP;

	public float baseAtk;
	public float currentAtk;
	public float baseDef;
	public float currentDef;
	public float magic;
	public float currentMagic;
	public float agility;
	public float currentAgility;

	public List<BaseAttack> AttackOptions = new List<BaseAttack>();
	public List<BaseAttack> MagicAttacks = new List<BaseAttack>();
}
