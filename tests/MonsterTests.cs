/*
 * Checks that picking up a transform object turns the player into the monster chosen in the
 * variable passer, and that each monster index changes a different mechanic. Every test boots
 * fresh through Play and sets Passer.monsterPicked before entering the game. It then advances
 * frames or sends mouse commands and reads state from the input manager, the player, physics and
 * scene objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	/// <summary>
	/// Boots from scratch on every call, so each ability check in the second test starts from a new
	/// game. It then waits 47 frames and requires isMonster to be set.
	/// </summary>
	static void BecomeMonster(int monster)
	{
		Play.Boot();
		Play.Passer.monsterPicked = monster;
		Play.ToGame();
		Play.Spawn("transformObject", true);
		Play.Frames(47);
		Assert.True(Play.Player.isMonster);
	}

	/// <summary>
	/// Turn is the vector's angle in the xy-plane in degrees, so (0,1) gives 90. Wrap brings a
	/// difference into [-180,180): for 179 to -179, Wrap(-358) gives 182 % 360 - 180 = 2, not -358.
	/// </summary>
	static float Turn(Vector3 v) { return (float)(Math.Atan2(v.y, v.x) * 180 / Math.PI); }
	static float Wrap(float angle) { return ((angle % 360) + 540) % 360 - 180; }

	[Fact]
	public void PickupTurnsThePlayerIntoThePickedMonsterForAWhileThenBack()
	{
		Play.Boot();
		Play.Passer.monsterPicked = 2;
		Play.ToGame();
		// A duration of 1 lets the whole change and change back fit inside the 150-frame loop.
		Play.Player.transformDuration = 1;
		GameObject pickup = Play.Spawn("transformObject", true);
		// The touched pickup is destroyed, and Unity's == treats a destroyed object as null.
		Assert.True(pickup == null);
		Assert.Contains("sound sound/catchItem", Play.Output);
		// Only texture changes are appended, so a texture held for many frames appears once.
		List<string> seen = new List<string> { Play.Body.renderer.material.mainTexture.name };
		bool slippery = false;
		for (int i = 0; i < 150; i++)
		{
			Play.Frames(1);
			string tex = Play.Body.renderer.material.mainTexture.name;
			if (tex != seen.Last()) seen.Add(tex);
			if (tex == "textures/monster2") Assert.True(Play.Player.isMonster);
			slippery |= Play.Input.mouseSlipperyRotation;
		}
		// The expected 20 entries are transform0 to transform8, then monster2, then transform8
		// back to transform0, then "player".
		string[] forth = Enumerable.Range(0, 9).Select(n => "textures/transform" + n).ToArray();
		Assert.Equal(forth.Concat(new[] { "textures/monster2" }).Concat(forth.Reverse()).Concat(new[] { "player" }), seen);
		Assert.True(slippery);
		Assert.False(Play.Player.isMonster || Play.Input.mouseSlipperyRotation);
		Play.NoScriptErrors();
	}

	[Fact]
	public void EachMonsterHasItsAbilityWhileTransformed()
	{
		BecomeMonster(0);
		Assert.Equal(10, Play.Input.maxJumps);

		BecomeMonster(1);
		// Monster 1: a mouse at x 0 makes the current pudding spin anticlockwise, and one at x
		// 1000 makes it spin clockwise.
		puddingObject spin = Play.Input.currentPudding.GetComponent<puddingObject>();
		Play.Run("mouse 0 300", "frames 1");
		Assert.False(spin.clockWise);
		Play.Run("mouse 1000 300", "frames 1");
		Assert.True(spin.clockWise);

		BecomeMonster(2);
		Transform pudding = Play.Input.currentPudding.transform.parent;
		Vector3 centre = pudding.position;
		// Monster 2: over one frame, the body's turn about the pudding centre must be 0.45 to 0.6
		// of the pudding's own turn, measured on its local x axis. The body's up must point away
		// from the centre.
		float body = Turn(Play.Body.transform.position - centre), own = Turn(pudding.rotation * new Vector3(1, 0, 0));
		Play.Frames(1);
		float bodyTurn = Wrap(Turn(Play.Body.transform.position - centre) - body), ownTurn = Wrap(Turn(pudding.rotation * new Vector3(1, 0, 0)) - own);
		Assert.InRange(bodyTurn / ownTurn, 0.45f, 0.6f);
		Assert.Equal(-(centre - Play.Body.transform.position).normalized, Play.Body.transform.up);

		BecomeMonster(3);
		// Monster 3: a coin placed 6 above the body must move toward it within 2 frames, be
		// collected within 30 more, and raise the score.
		GameObject coin = Engine.All.First(o => o.GetComponent<gadgetObject>() != null);
		coin.transform.position = Play.Body.transform.position + new Vector3(0, 6, 0);
		Play.Frames(2);
		Assert.True(Vector3.Dot(coin.rigidbody.velocity, Play.Body.transform.position - coin.transform.position) > 0);
		Play.Frames(30);
		Assert.True(coin == null);
		Assert.True(Play.Player.scoreValue > 0);

		BecomeMonster(4);
		// Monster 4: the mouse at y 600 flips gravity to +25, and at y 0 back to -25.
		Play.Run("mouse 500 600", "frames 1");
		Assert.Equal(new Vector3(0, 25, 0), Physics.gravity);
		Play.Run("mouse 500 0", "frames 1");
		Assert.Equal(new Vector3(0, -25, 0), Physics.gravity);
	}
}
