/*
 * Checks that each click on the music button writes MusicState into the prefs file and swaps which
 * UI sound items are enabled. It then checks that with the setting off, the shot sound in a level
 * plays at volume zero.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MusicTests
{
	[Fact]
	public void TheMusicButtonSwitchesTheSettingAndTheSoundsFollow()
	{
		using (var p = new Play())
		{
			p.Run("wait 2", "click BtnMusic");
			// p.Prefs is the temporary file that PlayerPrefs writes to, so the saved value can be
			// read straight from disk.
			Assert.Contains("MusicState=0", File.ReadAllText(p.Prefs));
			Assert.True(GameObject.Find("BtnMusic").GetComponent<tk2dUISoundItem>().enabled);
			Assert.False(GameObject.Find("BtnGo").GetComponent<tk2dUISoundItem>().enabled);
			p.Run("click BtnMusic");
			Assert.Contains("MusicState=1", File.ReadAllText(p.Prefs));
			Assert.False(GameObject.Find("BtnMusic").GetComponent<tk2dUISoundItem>().enabled);
			Assert.True(GameObject.Find("BtnGo").GetComponent<tk2dUISoundItem>().enabled);

			// A third click returns MusicState to 0, the state of the first click, for the level
			// that follows.
			p.Run("click BtnMusic");
			p.StartLevel(1);
			p.Run(Play.Shot(Totalcontrol.ListObjLong1[0].transform.position));
			AudioSource effects = GameObject.Find("GameAssest").GetComponent<AudioSource>();
			Assert.Equal("Shoot", effects.lastClip.name);
			Assert.Equal(0, effects.lastVolume);
		}
	}
}
