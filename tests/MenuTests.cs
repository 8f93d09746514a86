/*
 * xUnit facts for the main menu: each boots with saved progress given as key=value strings, clicks
 * buttons by object name and runs a set number of frames, then checks positions, textures,
 * renderer flags, PlayerPrefs, the saved prefs file and the fields of Play.Passer. At and
 * OpenShopOn shorten the common steps of reading a world position and opening the shop on a given
 * monster.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static Vector3 At(string name) { return Play.Obj(name).transform.position; }
	/// <summary>
	/// Clicks the main unlock button and runs 80 frames, then clicks next monster times with 150
	/// frames after each, the same wait the other shop steps use.
	/// </summary>
	static void OpenShopOn(int monster)
	{
		Play.Run("click unlockButtonMain", "frames 80");
		for (int i = 0; i < monster; i++) Play.Run("click next", "frames 150");
	}

	[Fact]
	public void MenuOpensWithSavedProgressLoadedAndTokensDrawn()
	{
		Play.Boot("tokens=305", "highScore=4200", "monster2=true");
		Play.Run("gui");
		Assert.Equal(305, Play.Number("menu/tokenTex"));
		Assert.Equal("4200", Play.Get<TextMesh>("scoreText").text);
		// Index 0 is unlocked with nothing saved, and monster2=true unlocks index 2.
		Assert.Equal(new[] { true, false, true, false, false }, Play.Passer.monsterUnlocked);
		Play.NoScriptErrors();
	}

	[Fact]
	public void ScreensSlideInAndResumeBringsTheMenuBack()
	{
		Play.Boot();
		Vector3 play = At("playButton");
		// Each row names a button, the screen it brings in, and the x and y that screen must
		// reach; only credits sits higher, at 2.5.
		foreach (string[] pair in new[] { new[] { "howButton", "helpScreen", "3", "0" }, new[] { "scoreButton", "highScoreScreen", "3", "0" }, new[] { "creditsButton", "creditsScreen", "3", "2.5" } })
		{
			Play.Run("click " + pair[0], "frames 60");
			// Subtracting the screen's own z compares only x and y.
			Assert.Equal(new Vector3(float.Parse(pair[2]), float.Parse(pair[3]), 0), At(pair[1]) - new Vector3(0, 0, At(pair[1]).z));
			Assert.Equal(new Vector3(10, 0, 0), At("playButton"));
			Assert.Equal(new Vector3(3, -3, 1), At("resumeButton"));
			Play.Run("click resumeButton", "frames 60");
			Assert.Equal(play, At("playButton"));
			Assert.Equal(new Vector3(-2.5f, 2, -1), At("logo"));
			Assert.Equal(new Vector3(10, 0, 0), At(pair[1]));
		}
		Play.NoScriptErrors();
	}

	[Fact]
	public void CreditsPressedMoreThanTenTimesWipesProgress()
	{
		Play.Boot("tokens=50", "highScore=900", "monster3=true");
		// Ten round trips leave progress alone; the eleventh click wipes tokens, high score, the
		// shown score and every unlock but index 0.
		for (int i = 0; i < 10; i++) Play.Run("click creditsButton", "frames 60", "click resumeButton", "frames 60");
		Assert.Equal(50, Play.Passer.playerTokens);
		Play.Run("click creditsButton", "frames 5");
		Assert.False(PlayerPrefs.HasKey("tokens"));
		Assert.Equal(0, Play.Passer.playerTokens);
		Assert.Equal(0, Play.Passer.playerHighScore);
		Assert.Equal("0", Play.Get<TextMesh>("scoreText").text);
		Assert.Equal(new[] { true, false, false, false, false }, Play.Passer.monsterUnlocked);
	}

	[Fact]
	public void SoundButtonsToggleWithTheirOverlayAndClickOnlyWithEffectsOn()
	{
		Play.Boot();
		Play.Run("click sfxButton");
		Assert.False(hudMenuButton.sfxOn);
		Assert.True(Play.Obj("sfxOff").renderer.enabled);
		Assert.DoesNotContain("sound sound/click", Play.Output);
		Play.Run("click musicButton");
		Assert.False(hudMenuButton.musicOn);
		Assert.True(Play.Obj("musicOff").renderer.enabled);
		Assert.DoesNotContain("sound sound/click", Play.Output);
		Play.Run("click sfxButton", "click musicButton");
		Assert.True(hudMenuButton.sfxOn && hudMenuButton.musicOn);
		Assert.False(Play.Obj("sfxOff").renderer.enabled || Play.Obj("musicOff").renderer.enabled);
		Assert.Equal(2, Play.Output.Count(o => o == "sound sound/click"));
	}

	[Fact]
	public void ShopBrowsesAndWrapsWithTextureCostTickAndPick()
	{
		Play.Boot("monster1=true");
		OpenShopOn(0);
		Assert.Equal("textures/monster0", Play.Tex("unlockMonster"));
		Assert.True(Play.Obj("confirm").renderer.enabled && Play.Obj("pick").renderer.enabled);
		// From monster 0, next walks 1 to 4 and wraps back to 0.
		int[] order = { 1, 2, 3, 4, 0 };
		foreach (int n in order)
		{
			Play.Run("click next", "frames 150");
			Assert.Equal("textures/monster" + n, Play.Tex("unlockMonster"));
			// Info textures are numbered from 1, so monster n shows info n + 1.
			Assert.Equal("menu/monster" + (n + 1) + "info", Play.Tex("unlockInfo"));
			string cost = Play.Passer.monsterCost[n].ToString();
			for (int d = 0; d < 3; d++)
			{
				// Each digit of the cost takes one of three slots, the rest hidden: monster 1,
				// which costs 25 by the unlock test, shows 2 and 5 and hides unlockCost2.
				Assert.Equal(d < cost.Length, Play.Obj("unlockCost" + d).renderer.enabled);
				if (d < cost.Length) Assert.Equal("textures/digits/" + cost[d], Play.Tex("unlockCost" + d));
			}
			// Booted with monster1=true, only monsters 0 and 1 show confirm, and only 0, the pick
			// at boot, shows the pick mark.
			Assert.Equal(n < 2, Play.Obj("confirm").renderer.enabled);
			Assert.Equal(n == 0, Play.Obj("pick").renderer.enabled);
		}
		Play.Run("click previous", "frames 150");
		Assert.Equal("textures/monster4", Play.Tex("unlockMonster"));
		Play.Run("click previous", "frames 150");
		Assert.Equal("textures/monster3", Play.Tex("unlockMonster"));
		Play.Run("click resumeButton", "frames 120");
		OpenShopOn(0);
		// Reopening starts on the monster last browsed, here 3.
		Assert.Equal("textures/monster3", Play.Tex("unlockMonster"));
		Assert.False(Play.Obj("confirm").renderer.enabled);
		Play.Run("click previous", "frames 150", "click previous", "frames 150", "click resumeButton", "frames 120");
		OpenShopOn(0);
		Assert.Equal("textures/monster1", Play.Tex("unlockMonster"));
		Assert.True(Play.Obj("confirm").renderer.enabled);
		Play.NoScriptErrors();
	}

	[Fact]
	public void UnlockSpendsTokensAndSavesAtOnceOnlyWhenAffordable()
	{
		Play.Boot("tokens=30");
		OpenShopOn(1);
		Play.Run("click unlockButton", "frames 60");
		Assert.Equal(new Vector3(0, 0, -2), At("unlockAction"));
		Play.Run("click unlockYes", "frames 60");
		Assert.Equal(5, Play.Passer.playerTokens);
		Assert.True(Play.Passer.monsterUnlocked[1]);
		Assert.True(Play.Obj("confirm").renderer.enabled);
		Assert.Equal(new Vector3(10, 0, 0), At("unlockAction"));
		string saved = File.ReadAllText(Play.PrefsFile);
		// The prefs file is written at once, with tab-separated key, type and value entries; 30
		// tokens less the cost of 25 leaves 5.
		Assert.Contains("tokens\tint\t5", saved);
		Assert.Contains("monster1\tstring\ttrue", saved);

		Play.Run("click next", "frames 150", "click unlockButton", "frames 60", "click unlockYes", "frames 60");
		// With 5 tokens monster 2 stays locked and the overlay stays open at (0, 0, -2) until No
		// closes it.
		Assert.Equal(5, Play.Passer.playerTokens);
		Assert.False(Play.Passer.monsterUnlocked[2]);
		Assert.Equal(new Vector3(0, 0, -2), At("unlockAction"));
		Play.Run("click unlockNo", "frames 60");
		Assert.Equal(new Vector3(10, 0, 0), At("unlockAction"));
		Play.NoScriptErrors();
	}

	[Fact]
	public void ArrowsAreIgnoredWhileTheUnlockOverlayIsOpen()
	{
		Play.Boot();
		OpenShopOn(1);
		Play.Run("click unlockButton", "frames 60", "click next", "frames 150", "click previous", "frames 150");
		// Arrow clicks while the overlay is out leave monsterNumber at 1.
		Assert.Equal(1, buttonScript.monsterNumber);
		Assert.Equal("textures/monster1", Play.Tex("unlockMonster"));
		// Resume with the overlay open: the reopened shop browses and opens the overlay again.
		Play.Run("click resumeButton", "frames 120");
		OpenShopOn(1);
		Assert.Equal(2, buttonScript.monsterNumber);
		Play.Run("click unlockButton", "frames 60");
		Assert.Equal(new Vector3(0, 0, -2), At("unlockAction"));
	}

	[Fact]
	public void ChooseButtonPicksOnlyAnUnlockedMonster()
	{
		Play.Boot("monster1=true");
		OpenShopOn(1);
		Assert.False(Play.Obj("pick").renderer.enabled);
		Play.Run("click chooseButton");
		Assert.True(Play.Obj("pick").renderer.enabled);
		Assert.Equal(1, Play.Passer.monsterPicked);
		Play.Run("click next", "frames 150", "click chooseButton");
		// Choosing locked monster 2 changes nothing: the pick mark stays hidden and monsterPicked
		// stays 1.
		Assert.False(Play.Obj("pick").renderer.enabled);
		Assert.Equal(1, Play.Passer.monsterPicked);
	}

	[Fact]
	public void PlayLoadsTheGameAndTheMenuLaterKeepsTheOnePasser()
	{
		Play.Boot("tokens=12");
		Play.Passer.monsterPicked = 3;
		Play.Run("click playButton");
		Assert.Contains("scene game", Play.Output);
		Play.Frames(200);
		Play.Run("click pauseButton", "frames 2", "click pauseMenuMenu", "frames 60", "click pauseYes", "frames 2");
		Assert.Equal("scene mainMenu", Play.Output.Last(o => o.StartsWith("scene")));
		// After play, pause and the menu confirm, exactly one varPasser exists, still holding the
		// tokens and pick set before play.
		Assert.Single(Engine.All, o => o.name == "varPasser");
		Assert.Equal(12, Play.Passer.playerTokens);
		Assert.Equal(3, Play.Passer.monsterPicked);
		Play.NoScriptErrors();
	}
}
