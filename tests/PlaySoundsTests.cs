/*
 * Checks that calling the five PlaySounds play methods in turn starts each method's paired
 * AudioSource, while sources paired with later methods stay silent.
 */
using UnityEngine;
using Xunit;

public class PlaySoundsTests {
	[Fact]
	public void EachMethodPlaysItsOwnSourceOnly() {
		Engine.Clear();
		GameObject go = new GameObject("Sounds");
		PlaySounds sounds = go.AddComponent<PlaySounds>();
		// Order must match the plays array index by index.
		AudioSource[] sources = { sounds.Sword = go.AddComponent<AudioSource>(), sounds.Axe = go.AddComponent<AudioSource>(), sounds.Bow = go.AddComponent<AudioSource>(), sounds.Shield = go.AddComponent<AudioSource>(), sounds.Monster = go.AddComponent<AudioSource>() };
		System.Action[] plays = { sounds.PlaySpell, sounds.PlayAxe, sounds.PlayBow, sounds.PlayShield, sounds.PlayMonster };
		for (int i = 0; i < plays.Length; i++) {
			plays[i]();
			for (int j = 0; j < sources.Length; j++) {
				// After i = 1, Sword and Axe must be playing; Bow, Shield and Monster must not.
				Assert.Equal(j <= i, sources[j].isPlaying);
			}
		}
	}
}
