/*
 * Wraps five AudioSources assigned in the Inspector, with one public method calling Play on each.
 */
using UnityEngine;

public class PlaySounds : MonoBehaviour
{
    public AudioSource Sword, Axe, Bow, Shield, Monster;

  /// <summary>
  /// Plays the Sword source, since there is no separate spell source.
  /// </summary>
  public void PlaySpell(){
    Sword.Play();
  }

  public void PlayAxe(){
    Axe.Play();
  }
  public void PlayBow(){
    Bow.Play();
  }
  public void PlayShield(){
    Shield.Play();
  }
  public void PlayMonster(){
    Monster.Play();
  }

}
