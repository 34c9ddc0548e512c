/// <summary>
/// One attack that a fighter can choose: its kind, its damage and whom it hits.
/// </summary>
[System.Serializable]
public class BaseAttack {
	// Single hits the chosen target, Row the front row, Column the target's lane and All every foe.
	public enum Targets {
		Single,
		Row,
		Column,
		All
	}

	public string attackName;
	// DoDamage adds a roll from 1 to attackDamage to the attacker's stat.
	public float attackDamage;
	public bool melee;
	public bool magic;
	public bool heal;
	public bool effect;
	public Targets targets;
}
