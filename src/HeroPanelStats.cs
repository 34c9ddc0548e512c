using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The parts of a hero's panel that CreateHeroPanel and UpdateHeroPanel fill in.
/// </summary>
public class HeroPanelStats : MonoBehaviour {
	public Text HeroName;
	public Text HeroHP;
	public Image Progressbar;
}
