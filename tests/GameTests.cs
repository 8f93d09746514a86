/*
 * xUnit facts that boot the game through Play, drive it with scripted steps such as clicks,
 * presses, scrolls and frame counts, and check play: the countdown, jumps and their force, falling
 * to death, level building, coin scoring, tokens and the camera. Each fact calls Play.Boot first
 * and most then Play.ToGame, and the asserts read names, positions, textures, clone counts,
 * Play.Output lines and fields reached through Play.Input and Play.Player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void CountdownHoldsThePlayerThenItLandsAndSticksWithTheLevelBuilt()
	{
		Play.Boot();
		Play.Run("click playButton", "frames 1");
		Assert.Equal("textures/countdown0", Play.Tex("startAnimation(Clone)"));
		Play.Frames(50);
		Assert.Equal("textures/countdown1", Play.Tex("startAnimation(Clone)"));
		// While the countdown runs, the body is held at (0, 20, 0); Vector3 equality allows 1e-5
		// of error.
		Assert.Equal(new Vector3(0, 20, 0), Play.Body.transform.position);
		Play.Frames(100);
		Assert.Null(Play.Obj("startAnimation(Clone)"));
		Play.AwaitLanding();
		GameObject core = Play.Input.currentPudding;
		Assert.Equal("puddingCore", core.name);
		Assert.Equal(Vector3.zero, core.transform.position);
		Assert.NotNull(Play.Body.transform.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == "arrow"));
		Vector3 before = Play.Body.transform.position;
		Play.Frames(20);
		Vector3 after = Play.Body.transform.position;
		Assert.NotEqual(before, after);
		// The core sits at the origin, so a changed position at the same distance from it, to one
		// decimal place, means the landed body turns around the core.
		Assert.Equal(before.magnitude, after.magnitude, 1);
		Assert.Equal(6, Play.Count("pudding(Clone)"));
		Assert.True(Play.Count("gadget(Clone)") + Play.Count("extraCoin") > 0);
		Assert.Equal(2, Play.Count("background1(Clone)") + Play.Count("background2(Clone)") - 2);
		Assert.Equal(1, Play.Count("sky(Clone)"));
		Assert.All(new[] { "pauseButton", "hudMusicButton", "hudSFXButton" }, name => Assert.NotNull(Play.Obj(name)));
		Assert.Contains("sound sound/music", Play.Output);
		Play.NoScriptErrors();
	}

	[Fact]
	public void JumpLeavesAlongUpWithTheComputedForceAndLandsOnTheNextPudding()
	{
		Play.Boot();
		Play.ToGame();
		GameObject next = Play.Input.nextPudding;
		Vector3 gap = next.transform.position - Play.Input.currentPudding.transform.position;
		Play.Jump();
		Assert.True(Play.Input.playerAirBorn);
		Assert.Contains("sound sound/jumpSound", Play.Output);
		// The expected force averages two terms, one per gap axis: a gap of (10, 4) gives (1500 +
		// 75 + 1500 + 60) / 2 = 1567.5, and velocity.x must equal up.x times that times
		// Engine.fixedDelta to two decimals.
		float force = (1500 + gap.x * 7.5f + 1500 + gap.y * 15f) / 2;
		Assert.Equal(Play.Body.transform.up.x * force * Engine.fixedDelta, Play.Body.rigidbody.velocity.x, 2);
		Play.AwaitLanding();
		Assert.Equal(next, Play.Input.currentPudding.transform.parent.gameObject);
		Assert.False(Play.Input.playerDead);
		Play.NoScriptErrors();
	}

	[Fact]
	public void HoldingOnInTheAirGivesOneWeakerExtraJump()
	{
		Play.Boot();
		Play.ToGame();
		Play.Jump();
		// Lifting the body 200 units keeps it in the air for the whole hold.
		Play.Body.transform.position += new Vector3(0, 200, 0);
		Play.Run("press", "frames 40");
		Vector3 up = Play.Body.transform.up;
		Assert.Equal(up.x * 1300 * Engine.fixedDelta, Play.Body.rigidbody.velocity.x, 2);
		Vector3 v = Play.Body.rigidbody.velocity;
		Play.Run("frames 60");
		// With no press for 60 more frames velocity.x stays the same, so the hold gave a single
		// push.
		Assert.Equal(v.x, Play.Body.rigidbody.velocity.x, 2);
	}

	[Fact]
	public void FallingBelowMinusFiftyKillsThePlayer()
	{
		Play.Boot();
		Play.ToGame();
		Play.Die();
		Assert.True(Play.Body.transform.position.y <= -50);
		Assert.Contains("sound sound/scream", Play.Output);
	}

	[Fact]
	public void LandingPastTheMarkedPuddingBuildsFiveMoreAndBackgroundsFollow()
	{
		Play.Boot();
		Play.ToGame();
		int tiles = Play.Count("background1(Clone)") + Play.Count("background2(Clone)");
		GameObject mark = playerObject.thirdLastPudding;
		// Jumps until the pudding count leaves six, with levelBlocks at 20 meanwhile; after the
		// landing past thirdLastPudding there are 11 puddings and levelBlocks is 19.
		while (Play.Count("pudding(Clone)") == 6)
		{
			Assert.Equal(20, Play.Input.levelBlocks);
			Play.Jump();
			Play.AwaitLanding();
			Assert.False(Play.Input.playerDead);
		}
		Assert.True(Play.Body.transform.position.x > mark.transform.position.x);
		Assert.Equal(11, Play.Count("pudding(Clone)"));
		Assert.Equal(19, Play.Input.levelBlocks);
		while (Play.Body.transform.position.x < 160) { Play.Jump(); Play.AwaitLanding(); }
		Assert.True(Play.Count("background1(Clone)") + Play.Count("background2(Clone)") > tiles);
		// A tile spawned at x > 414 removes the coins and pickups left more than 150 behind.
		while (Play.Count("background1(Clone)") + Play.Count("background2(Clone)") < tiles + 3) { Play.Jump(); Play.AwaitLanding(); }
		Assert.DoesNotContain(Engine.All, o => (o.name == "gadget(Clone)" || o.name == "extraCoin") && o.transform.position.x < 250);
	}

	[Fact]
	public void CoinsScoreWithMultiplierAndComboAndTheHudDrawsThem()
	{
		Play.Boot("tokens=7");
		Play.ToGame();
		Play.Jump();
		GameObject[] coins = Engine.All.Where(o => o.GetComponent<gadgetObject>() != null).Take(2).ToArray();
		Play.Player.multiplierValue = 3;
		foreach (GameObject coin in coins) coin.transform.position = Play.Body.transform.position;
		Play.Frames(1);
		Assert.True(coins[0] == null && coins[1] == null);
		// Two coins meet the body in one frame with the multiplier at 3; the test expects a score
		// of 70 and a combo total of 1, both then drawn by the HUD.
		Assert.Equal(30 + 40, Play.Player.scoreValue);
		Assert.Equal(1, Play.Player.comboTotal);
		Assert.Contains("sound sound/catchItem", Play.Output);
		Play.Run("frames 1", "gui");
		Assert.Equal(70, Play.Number("textures/scoreTex"));
		Assert.Equal(7, Play.Number("textures/tokenTex"));
		Assert.Equal(Play.Player.comboTotalValue, Play.Number("textures/comboTex"));
	}

	[Fact]
	public void PassingACoinBanksTheComboOnlyAfterTheFirstCoinRun()
	{
		Play.Boot();
		Play.ToGame();
		Play.Jump();
		gadgetObject.firstCoins = false;
		Play.Player.comboValue = 3;
		Play.Player.comboTotalValue = 2;
		GameObject coin = Engine.All.First(o => o.GetComponent<gadgetObject>() != null);
		// Five units behind the body counts as passed: the combo total of 2 is banked into
		// comboTotal and both working values go back to 0.
		coin.transform.position = Play.Body.transform.position - new Vector3(5, 0, 0);
		Play.Frames(1);
		Assert.Equal(2, Play.Player.comboTotal);
		Assert.Equal(0, Play.Player.comboValue);
		Assert.Equal(0, Play.Player.comboTotalValue);
	}

	[Fact]
	public void ACoinReachingAMultiplierLeavesItAndThePickup()
	{
		Play.Boot();
		Play.ToGame();
		GameObject pickup = Play.Spawn("multiplier", false);
		GameObject coin = Engine.All.First(o => o.GetComponent<gadgetObject>() != null);
		coin.transform.position = pickup.transform.position;
		Play.Frames(1);
		Assert.Equal(1, Play.Player.multiplierValue);
		Assert.True(pickup != null && coin != null);
	}

	[Fact]
	public void MultiplierPickupRaisesTheMultiplier()
	{
		Play.Boot();
		Play.ToGame();
		Play.Jump();
		// Spawned with true, the pickup is taken at once, raising the multiplier from 1 to 2 and
		// destroying the pickup.
		GameObject pickup = Play.Spawn("multiplier", true);
		Assert.Equal(2, Play.Player.multiplierValue);
		Assert.True(pickup == null);
	}

	[Fact]
	public void EachScoreThresholdPaysItsTokensOnce()
	{
		Play.Boot("tokens=7");
		Play.ToGame();
		Assert.Equal(7, Play.Player.tokenValue);
		Play.Player.scoreValue = 5001;
		Play.Frames(10);
		// Crossing 5001 adds 5 tokens (7 to 12) and 11001 adds 10 more (12 to 22); the 10 frames
		// between checks show each threshold pays once.
		Assert.Equal(12, Play.Player.tokenValue);
		Play.Player.scoreValue = 11001;
		Play.Frames(10);
		Assert.Equal(22, Play.Player.tokenValue);
	}

	[Fact]
	public void CameraFollowsTheMidpointWidensInTheAirAndTheWheelZooms()
	{
		Play.Boot();
		Play.ToGame();
		Play.Frames(240);
		Vector3 mid = (Play.Input.currentPudding.transform.position + Play.Input.nextPudding.transform.position) / 2;
		Camera cam = Camera.main;
		Assert.Equal(mid.x, cam.transform.position.x, 0);
		Assert.Equal(mid.y, cam.transform.position.y, 0);
		// After 240 frames the camera sits at the midpoint of the current and next puddings, to
		// whole units, with an orthographic size of 25.
		Assert.Equal(25, cam.orthographicSize, 0);
		for (int i = 0; i < 10; i++) Play.Run("scroll 1", "frames 1");
		// Ten scroll-ups leave the zoom at most 9 below minZoom; twenty scroll-downs leave it at
		// most 9 above maxZoom.
		Assert.InRange(Play.Input.camZoomValue, Play.Input.minZoom - 9, Play.Input.minZoom);
		for (int i = 0; i < 20; i++) Play.Run("scroll -1", "frames 1");
		Assert.InRange(Play.Input.camZoomValue, Play.Input.maxZoom, Play.Input.maxZoom + 9);
		float zoom = Play.Input.camZoomValue;
		Play.Jump();
		Play.Frames(30);
		Assert.True(cam.orthographicSize > zoom + 5);
	}
}
