// Test helper: starts the game as a fresh process would (static fields back to their first values,
// preferences from a temporary file) and drives it through the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	public static List<string> Output = new List<string>();
	public static StringWriter Errors;
	public static string PrefsFile;
	static Dictionary<FieldInfo, object> firstValues;

	/// <summary>Boots into the main menu with the given saved preferences ("key=int" or "key=string").</summary>
	public static void Boot(params string[] prefs)
	{
		// The first boot of the test run sees the static fields as a fresh process has them.
		if (firstValues == null)
		{
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(mainMenu).Assembly.GetTypes())
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = f.GetValue(null);
		}
		foreach (KeyValuePair<FieldInfo, object> f in firstValues) f.Key.SetValue(null, f.Value);
		PrefsFile = Path.GetTempFileName();
		List<string> lines = new List<string>();
		foreach (string p in prefs)
		{
			string[] kv = p.Split('=');
			int n;
			lines.Add(kv[0] + "\t" + (int.TryParse(kv[1], out n) ? "int" : "string") + "\t" + kv[1]);
		}
		File.WriteAllLines(PrefsFile, lines);
		Output.Clear();
		Errors = new StringWriter();
		Console.SetError(Errors);
		Engine.output = Output.Add;
		Scenes.Boot(PrefsFile);
		Commands.Frames(2);
	}

	public static void Run(params string[] commands) { foreach (string c in commands) Commands.Run(c); }
	public static void Frames(int n) { Commands.Frames(n); }

	public static GameObject Obj(string name) { return GameObject.Find(name); }
	public static int Count(string name) { int n = 0; foreach (GameObject o in Engine.All) if (o.name == name) n++; return n; }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static string Tex(string name) { return Obj(name).renderer.material.mainTexture.name; }
	public static variablePasser Passer { get { return Get<variablePasser>("varPasser"); } }

	public static inputManager Input { get { return Get<inputManager>("game"); } }
	public static playerObject Player { get { return Get<playerObject>("Main Camera"); } }

	/// <summary>From the menu into the game, until the player has landed on the first pudding.</summary>
	public static void ToGame()
	{
		Run("click playButton");
		AwaitLanding();
		Assert.False(Input.playerAirBorn);
	}

	public static GameObject Body { get { return Player.player; } }
	static float Angle(Vector3 v) { return (float)(Math.Atan2(v.y, v.x) * 180 / Math.PI); }

	/// <summary>A prefab placed 40 above the player under the game object, started, then (if touch) moved onto the player.</summary>
	public static GameObject Spawn(string prefab, bool touch)
	{
		GameObject pickup = UnityEngine.Object.Instantiate(Resources.Load(prefab), Body.transform.position + new Vector3(0, 40, 0), Quaternion.identity) as GameObject;
		pickup.transform.parent = Input.transform;
		Frames(1);
		if (touch)
		{
			pickup.transform.position = Body.transform.position;
			Frames(1);
		}
		return pickup;
	}

	/// <summary>Waits until the player's up points 35 degrees above the next pudding, then holds the button 3 frames.</summary>
	public static void Jump()
	{
		for (int i = 0; i < 600; i++)
		{
			Vector3 to = Input.nextPudding.transform.position - Body.transform.position;
			float off = ((Angle(Body.transform.up) - Angle(to) - 35) % 360 + 540) % 360 - 180;
			if (Math.Abs(off) < 4 && Body.transform.position.x > Input.currentPudding.transform.position.x) break;
			Frames(1);
		}
		Run("press", "frames 3", "release");
	}

	/// <summary>Frames until the player stands on a pudding again or is dead.</summary>
	public static void AwaitLanding()
	{
		for (int i = 0; i < 600 && (Input.playerAirBorn || Input.currentPudding.GetComponent<puddingObject>().playerSticky == false) && !Input.playerDead; i++) Frames(1);
	}

	/// <summary>Jumps off, then puts the flying player on top of the given pudding.</summary>
	public static void LandOn(GameObject pudding)
	{
		Jump();
		Body.transform.position = pudding.transform.position + new Vector3(0, 5 * pudding.transform.localScale.x + 1.5f, 0);
		Body.rigidbody.velocity = Vector3.zero;
		AwaitLanding();
	}

	/// <summary>Jumps while the player's up points down, and waits for the fall below -50.</summary>
	public static void Die()
	{
		for (int i = 0; i < 600 && Body.transform.up.y > -0.8f; i++) Frames(1);
		Run("press", "frames 3", "release");
		for (int i = 0; i < 300 && !Input.playerDead; i++) Frames(1);
		Assert.True(Input.playerDead);
	}

	/// <summary>The HUD digits drawn after the given texture, read as a number.</summary>
	public static int Number(string after)
	{
		string digits = "";
		bool reading = false;
		foreach (KeyValuePair<Rect, Texture> d in GUI.drawn)
		{
			if (d.Value.name == after) { reading = true; continue; }
			if (!reading) continue;
			if (!d.Value.name.StartsWith("textures/digits/")) break;
			digits += d.Value.name.Substring(16);
		}
		return int.Parse(digits);
	}

	public static void NoScriptErrors() { Assert.DoesNotContain("Exception", Errors.ToString()); }
}
