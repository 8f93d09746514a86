// The host's part of Unity: the frame loop and typed commands in place of the mouse, and what it
// prints of the scene (objects, what OnGUI drew, saved preferences).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Commands
{
	public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }

	/// <summary>Runs one command line; '#' starts a comment.</summary>
	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		string[] word = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		string arg = word.Length > 1 ? line.Trim().Substring(word[0].Length).Trim() : "";
		switch (word[0])
		{
			case "frames": Frames(int.Parse(arg)); break;
			case "click": Click(arg); break;
			case "mouse": Input.SetMousePosition(Number(word[1]), Number(word[2])); break;
			case "press": Input.SetMouseButton(true); break;
			case "release": Input.SetMouseButton(false); break;
			case "scroll": Input.SetScroll(Number(arg)); break;
			case "show": Show(arg); break;
			case "gui": foreach (KeyValuePair<Rect, Texture> d in GUI.drawn) Engine.output("gui " + d.Value.name + " " + d.Key); break;
			case "prefs": Prefs(); break;
			default: Engine.output("unknown command: " + word[0]); break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Mouse onto the named object for a frame, press for a frame, release for a frame.</summary>
	public static void Click(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) { Engine.output("no object " + name); return; }
		Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
		Input.SetMousePosition(p.x, p.y);
		Frames(1);
		Input.SetMouseButton(true);
		Frames(1);
		Input.SetMouseButton(false);
		Frames(1);
	}

	static void Show(string name)
	{
		foreach (GameObject go in Engine.All)
		{
			if (go.name != name) continue;
			string line = name + " at " + go.transform.position;
			if (go.renderer != null)
				line += (go.renderer.enabled ? " on " : " off ") + (go.renderer.material.mainTexture == null ? "" : go.renderer.material.mainTexture.name);
			if (go.GetComponent<TextMesh>() != null) line += " text " + go.GetComponent<TextMesh>().text;
			Engine.output(line);
		}
	}

	static void Prefs()
	{
		foreach (string key in new[] { "tokens", "highScore", "monster0", "monster1", "monster2", "monster3", "monster4" })
			if (PlayerPrefs.HasKey(key))
				Engine.output("pref " + key + " = " + (key.StartsWith("monster") ? PlayerPrefs.GetString(key) : PlayerPrefs.GetInt(key).ToString()));
	}
}
