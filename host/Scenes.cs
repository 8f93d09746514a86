// The host's stand-in for what the Unity editor held: the two scenes' starting objects, the
// prefabs under Resources, and blank placeholder art and sounds, each named after its path.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	static List<KeyValuePair<string, GameObject>> prefabs;

	/// <summary>A fresh start of the game: preferences read from prefsPath, then the main menu.</summary>
	public static void Boot(string prefsPath)
	{
		Engine.Reset();
		PlayerPrefs.Open(prefsPath);
		RegisterArt();
		RegisterPrefabs();
		Engine.RegisterScene("mainMenu", BuildMainMenu);
		Engine.RegisterScene("game", BuildGame);
		Engine.LoadLevelNow("mainMenu");
	}

	static Texture2D Blank(string name) { return new Texture2D(64, 64) { name = name }; }
	static Texture2D[] Blanks(string name, int count)
	{
		Texture2D[] all = new Texture2D[count];
		for (int i = 0; i < count; i++) all[i] = Blank(name + i);
		return all;
	}
	static void Asset(string path, Object asset) { Engine.RegisterResource(path, asset); }

	static void RegisterArt()
	{
		for (int i = 0; i < 10; i++) Asset("textures/digits/" + i, Blank("textures/digits/" + i));
		for (int i = 0; i < 5; i++) Asset("textures/monster" + i, Blank("textures/monster" + i));
		for (int i = 1; i < 6; i++) Asset("menu/monster" + i + "info", Blank("menu/monster" + i + "info"));
		for (int i = 1; i < 5; i++) Asset("textures/pudding" + i, Blank("textures/pudding" + i));
		foreach (string path in new[] { "menu/hudMusicTex", "menu/hudMusicOffTex", "menu/hudSFXTex", "menu/hudSFXOffTex" })
			Asset(path, Blank(path));
		foreach (string path in new[] { "sound/click", "sound/music", "sound/scream", "sound/321", "sound/jumpSound", "sound/catchItem" })
			Asset(path, new AudioClip(path));
		Asset("textures/finalPuddingMat", new Material("textures/finalPuddingMat") { mainTexture = Blank("textures/finalPudding") });
	}

	static GameObject Prefab(string path, float scaleX, float scaleY)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		go.transform.localScale = new Vector3(scaleX, scaleY, 1);
		go.AddComponent<MeshRenderer>().material = new Material(path) { mainTexture = Blank(path) };
		prefabs.Add(new KeyValuePair<string, GameObject>(path, go));
		return go;
	}
	static GameObject Clickable<T>(string path, float scaleX, float scaleY) where T : MonoBehaviour
	{
		GameObject go = Prefab(path, scaleX, scaleY);
		go.AddComponent<BoxCollider>();
		go.AddComponent<T>();
		return go;
	}
	static SphereCollider Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	static void RegisterPrefabs()
	{
		prefabs = new List<KeyValuePair<string, GameObject>>();
		foreach (string name in new[] { "playButton", "howButton", "scoreButton", "creditsButton", "sfxButton", "musicButton", "unlockButtonMain",
			"resume", "unlockNext", "unlockPrevious", "unlockButton", "unlockChoose", "unlockYes", "unlockNo" })
			Clickable<buttonScript>("menu/" + name, 2, 1.5f);
		foreach (string name in new[] { "creditsScreen", "creditsScreen2", "highScoreScreen", "help", "unlockScreen" })
			Prefab("menu/" + name, 8, 6).AddComponent<buttonScript>();
		Prefab("menu/unlockAction", 8, 5).AddComponent<buttonScript>();
		Prefab("menu/unlockMonster", 4, 4).AddComponent<buttonScript>();
		Prefab("menu/unlockPick", 1, 1).AddComponent<buttonScript>();
		Prefab("menu/menuBg", 20, 12);
		Prefab("menu/logo", 6, 3);
		foreach (string name in new[] { "menu/unlockMonsterInfo", "menu/unlockCollect", "menu/unlockTokens", "menu/unlockConfirm", "menu/buttonTurn", "digit" })
			Prefab(name, 1, 1);
		GameObject text = new GameObject("scoreText");
		text.AddComponent<TextMesh>();
		prefabs.Add(new KeyValuePair<string, GameObject>("menu/scoreText", text));

		foreach (string name in new[] { "pauseButton", "hudMusicButton", "hudSFXButton" })
			Clickable<hudMenuButton>("menu/" + name, 6, 6);
		foreach (string name in new[] { "resumeBig", "pauseMenu", "pauseReplay", "pauseHelp", "pauseYes", "pauseNo", "pauseHelpResume", "scoreReplay" })
			Clickable<pauseButtonScript>("menu/" + name, 12, 6);
		foreach (string name in new[] { "pauseScreen", "pauseRestart", "pauseQuit", "pauseHelpScreen", "scoreScreen" })
			Prefab("menu/" + name, 60, 40);

		GameObject player = Prefab("player", 1, 1);
		// The game plays in the z = 0 plane.
		player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		Sphere(player, 1, true);

		GameObject pudding = Prefab("pudding", 1, 1);
		GameObject core = new GameObject("puddingCore");
		core.transform.parent = pudding.transform;
		core.AddComponent<puddingObject>();
		Sphere(core, 5, false);

		GameObject coin = Prefab("gadget", 1, 1);
		coin.AddComponent<gadgetObject>();
		coin.AddComponent<Rigidbody>().useGravity = false;
		Sphere(coin, 1.5f, false);
		GameObject sparkle = new GameObject("sparkle");
		sparkle.transform.parent = coin.transform;
		ParticleEmitter emitter = sparkle.AddComponent<ParticleEmitter>();
		emitter.minEmission = 5;
		emitter.maxEmission = 10;
		sparkle.AddComponent<ParticleAnimator>();

		GameObject multiplier = Prefab("multiplier", 1, 1);
		multiplier.AddComponent<multiplierObject>();
		Sphere(multiplier, 1.5f, true);
		GameObject monster = Prefab("transformObject", 1, 1);
		monster.AddComponent<transformObject>();
		Sphere(monster, 1.5f, true);

		Prefab("arrow", 1, 1);
		Prefab("background1", 130, 60);
		Prefab("background2", 130, 60);
		Prefab("sky", 200, 100);
		Prefab("startAnimation", 20, 20);
		GameObject flash = new GameObject("expFlash");
		flash.AddComponent<Detonator>();
		prefabs.Add(new KeyValuePair<string, GameObject>("expFlash", flash));

		foreach (KeyValuePair<string, GameObject> prefab in prefabs) Asset(prefab.Key, prefab.Value);
	}

	static GameObject MainCamera(Vector3 position, float size)
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = position;
		cam.AddComponent<Camera>().orthographicSize = size;
		cam.AddComponent<AudioListener>();
		return cam;
	}

	static void BuildMainMenu()
	{
		MainCamera(new Vector3(0, 0, -10), 5).AddComponent<mainMenu>().tokenTex = Blank("menu/tokenTex");
	}

	static void BuildGame()
	{
		Physics.gravity = new Vector3(0, -25, 0);
		GameObject game = new GameObject("game");
		inputManager input = game.AddComponent<inputManager>();
		input.playingDistance = 50;
		input.rotationSpeed = 1;
		input.startAnimationTex = Blanks("textures/countdown", 3);

		GameObject cam = MainCamera(new Vector3(0, 0, -50), 25);
		cam.transform.parent = game.transform;
		input.mainCam = cam.GetComponent<Camera>();
		playerObject player = cam.AddComponent<playerObject>();
		player.jumpTex = Blanks("textures/jump", 3);
		player.transformTex = Blanks("textures/transform", 9);
		player.scoreTex = Blank("textures/scoreTex");
		player.tokenTex = Blank("textures/tokenTex");
		player.comboTex = Blank("textures/comboTex");

		GameObject spawn = new GameObject("playerSpawn");
		spawn.transform.parent = game.transform;
		spawn.transform.position = new Vector3(0, 20, 0);
		player.playerSpawn = spawn.transform;

		GameObject pudding = Object.Instantiate(Resources.Load("pudding"), Vector3.zero, Quaternion.Euler(90, 180, 0)) as GameObject;
		pudding.transform.parent = game.transform;
		input.currentPudding = pudding.GetComponentInChildren<puddingObject>().gameObject;
	}
}
