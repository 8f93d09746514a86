/*
 * Exercises the interface around a run: the HUD music, SFX and pause buttons, the pause menu with
 * its help and restart panels, and the score screen after death or the final pudding. Each test
 * boots fresh through Play, sometimes with saved preferences, and clicks named objects. It then
 * checks textures, text meshes, audio volume, time scale and PlayerPrefs. Sounds and scene loads
 * are checked by counting "sound …" and "scene …" lines in Play.Output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseAndScoreTests
{
	static string Text(string name) { return Play.Get<TextMesh>(name).text; }
	/// <summary>
	/// Counts "scene name" lines in the output, so a repeat visit to a scene shows up as a higher
	/// count.
	/// </summary>
	static int Scenes(string name) { return Play.Output.Count(o => o == "scene " + name); }

	[Fact]
	public void HudButtonsPauseAndToggleSoundWithoutJumping()
	{
		Play.Boot();
		Play.ToGame();
		AudioSource music = Play.Get<AudioSource>("audioCenter");
		// Turning music off clears the static musicOn, swaps the texture and sets the volume to 0.
		// playerAirBorn staying false shows the HUD click was not also taken as a jump.
		Play.Run("click hudMusicButton");
		Assert.False(hudMenuButton.musicOn);
		Assert.Equal("menu/hudMusicOffTex", Play.Tex("hudMusicButton"));
		Assert.Equal(0, music.volume);
		Assert.False(Play.Input.playerAirBorn);
		Play.Run("click hudMusicButton");
		Assert.Equal("menu/hudMusicTex", Play.Tex("hudMusicButton"));
		Assert.Equal(0.1f, music.volume);

		// The click sound is counted before the SFX toggles. Switching SFX off must add no click,
		// and switching it back on must add exactly one.
		int clicks = Play.Output.Count(o => o == "sound sound/click");
		Play.Run("click hudSFXButton");
		Assert.False(hudMenuButton.sfxOn);
		Assert.Equal("menu/hudSFXOffTex", Play.Tex("hudSFXButton"));
		Assert.Equal(clicks, Play.Output.Count(o => o == "sound sound/click"));
		Play.Run("click hudSFXButton");
		Assert.True(hudMenuButton.sfxOn);
		Assert.Equal(clicks + 1, Play.Output.Count(o => o == "sound sound/click"));

		// Pausing stops time (timeScale 0) and creates exactly one pauseMenu, still without a
		// jump.
		Play.Run("click pauseButton", "frames 10");
		Assert.True(Play.Input.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Play.Count("pauseMenu"));
		Assert.False(Play.Input.playerAirBorn);
		Play.NoScriptErrors();
	}

	[Fact]
	public void AHeldPressTogglesAHudButtonOnce()
	{
		Play.Boot();
		Play.ToGame();
		Play.Run("frames 200", "click hudSFXButton");
		int clicks = Play.Output.Count(o => o == "sound sound/click");
		// SFX is off at this point. A press held for 11 frames must turn it back on with exactly
		// one click sound, not one per frame.
		Play.Run("press", "frames 11", "release");
		Assert.True(hudMenuButton.sfxOn);
		Assert.Equal(clicks + 1, Play.Output.Count(o => o == "sound sound/click"));
	}

	[Fact]
	public void PauseMenuResumesRestartsAndShowsHelp()
	{
		Play.Boot();
		Play.ToGame();
		// Right after resuming, timeScale is 2 and unpaused is false. unpaused only becomes true
		// after 40 more frames.
		Play.Run("click pauseButton", "frames 2", "click pauseMenuResume");
		Assert.False(Play.Input.pause);
		Assert.Equal(2, Time.timeScale);
		Assert.False(Play.Input.unpaused);
		Assert.Null(Play.Obj("pauseMenu"));
		Play.Frames(40);
		Assert.True(Play.Input.unpaused);

		Play.Run("click pauseButton", "frames 2");
		// The resume button's position is recorded so later steps can check that the menu returns
		// after each side panel.
		Vector3 resume = Play.Obj("pauseMenuResume").transform.position;
		// Help slides to the camera's x and y at z -22 within 60 frames. Its resume button puts it
		// at camera x + 100 and brings the menu back.
		Play.Run("click pauseHelp", "frames 60");
		Vector3 cam = Camera.main.transform.position;
		Assert.Equal(new Vector3(cam.x, cam.y, -22), Play.Obj("pauseHelpScreen").transform.position);
		Play.Run("click pauseHelpResume", "frames 60");
		Assert.Equal(resume, Play.Obj("pauseMenuResume").transform.position);
		Assert.Equal(cam.x + 100, Play.Obj("pauseHelpScreen").transform.position.x);

		Play.Run("click pauseReplay", "frames 60");
		Assert.Equal(new Vector3(cam.x, cam.y, -22), Play.Obj("pauseRestart").transform.position);
		// After No, the count stays at 1 (the load from ToGame), so that pauseYes click does not
		// restart. Replay followed by Yes loads the game a second time.
		Play.Run("click pauseNo", "frames 60");
		Assert.Equal(resume, Play.Obj("pauseMenuResume").transform.position);
		Play.Run("click pauseYes", "frames 2");
		Assert.Equal(1, Scenes("game"));
		Play.Run("click pauseReplay", "frames 60", "click pauseYes", "frames 2");
		Assert.Equal(2, Scenes("game"));
		Play.NoScriptErrors();
	}

	[Fact]
	public void DeathShowsTheScoreScreenAndSavesTokensAndTheBestScore()
	{
		// Each run holds the saved high score (-1 means none saved), the score at death and the
		// expected best. For example, a saved 500 with 300 keeps 500, while 800 raises it to 800.
		// A combo total of 4 shows a bonus of "40", and tokens stay 7. The prefs file must hold
		// the same tab-separated line format that Play.Boot writes.
		foreach (int[] run in new[] { new[] { -1, 0, 0 }, new[] { 500, 300, 500 }, new[] { 500, 800, 800 } })
		{
			if (run[0] < 0) Play.Boot("tokens=7"); else Play.Boot("tokens=7", "highScore=" + run[0]);
			Play.ToGame();
			Play.Player.scoreValue = run[1];
			Play.Player.comboTotal = 4;
			Play.Die();
			Play.Run("frames 2", "click pauseButton");
			// Pausing is ignored once the player is dead.
			Assert.False(Play.Input.pause);
			Assert.Equal(run[1].ToString(), Text("scoreText"));
			Assert.Equal("4", Text("scoreCombo"));
			Assert.Equal("40", Text("scoreComboBonus"));
			Assert.Equal(7, PlayerPrefs.GetInt("tokens"));
			Assert.Equal(run[2], PlayerPrefs.GetInt("highScore"));
			Assert.Contains("highScore\tint\t" + run[2], System.IO.File.ReadAllText(Play.PrefsFile));
			Assert.Equal(run[2], Play.Passer.playerHighScore);
			Assert.Equal(7, Play.Passer.playerTokens);
		}
	}

	[Fact]
	public void TheFinalPuddingEndsTheRunOnTheScoreScreen()
	{
		Play.Boot();
		Play.ToGame();
		// Setting levelBlocks to 0 makes landing on the last pudding produce the final pudding
		// ("finish", finalMat). Landing on that pudding opens scoreMenu within 2 frames and saves
		// highScore.
		Play.Input.levelBlocks = 0;
		Play.LandOn(Play.Player.lastPudding);
		GameObject finish = Play.Input.finalPudding;
		Assert.Equal("finish", finish.name);
		Assert.Equal("finalMat", finish.renderer.material.name);
		Assert.Equal("textures/finalPudding", finish.renderer.material.mainTexture.name);
		Assert.Null(Play.Obj("scoreMenu"));
		Play.LandOn(finish);
		Play.Frames(2);
		Assert.NotNull(Play.Obj("scoreMenu"));
		Assert.True(PlayerPrefs.HasKey("highScore"));
		Play.NoScriptErrors();
	}

	[Fact]
	public void ScoreScreenReplaysOrGoesToTheMenuWithTheNewBest()
	{
		Play.Boot();
		Play.ToGame();
		Play.Die();
		Play.Run("frames 2", "click scoreReplay", "frames 2");
		Assert.Equal(2, Scenes("game"));
		// The replayed run must land before it can die again.
		Play.AwaitLanding();
		Play.Player.scoreValue = 1234;
		Play.Die();
		Play.Run("frames 2", "click scoreMenuMenu", "frames 2");
		Assert.Equal(2, Scenes("mainMenu"));
		// The main menu's score screen shows the new best of 1234 after the 60-frame transition.
		Play.Run("click scoreButton", "frames 60");
		Assert.Equal("1234", Text("scoreText"));
		Play.NoScriptErrors();
	}
}
