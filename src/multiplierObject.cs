using UnityEngine;

/// <summary>
/// Pickup that raises the score multiplier, then plays a sound and flashes when the player touches
/// it.
/// </summary>
public class multiplierObject : MonoBehaviour {
	GameObject gameParent;
	GameObject player;
	AudioClip catchThis;

	inputManager input;

	// Use this for initialization
	 void Start () {
		gameParent = transform.parent.gameObject;
		input = (inputManager)gameParent.GetComponent("inputManager");
		player = input.player;
		catchThis = Resources.Load("sound/catchItem") as AudioClip;
	}

	
	// Update is called once per frame
	 void Update () {

	}

	 void OnTriggerEnter(Collider col){
		playerObject script = (playerObject)Camera.main.GetComponent("playerObject");
		if (col.gameObject == player)
		{
			script.multiplierValue += 1;
			if (hudMenuButton.sfxOn){
				input.playerSoundSource.audio.clip = catchThis;
				input.playerSoundSource.Play();
			}
				// Detonator prefab loaded from Resources; only the glow, light and sparks parts
				// are created, giving a small green flash.
				GameObject expFlash1 = Instantiate(Resources.Load("expFlash"), transform.position, Quaternion.identity) as GameObject;
			Detonator script1 = (Detonator)expFlash1.GetComponent("Detonator");
			script1.autoCreateFireball = false;
			script1.autoCreateForce = false;
			script1.autoCreateGlow = true;
			script1.autoCreateHeatwave = false;
			script1.autoCreateLight = true;
			script1.autoCreateShockwave = false;
			script1.autoCreateSmoke = false;
			script1.autoCreateSparks = true;
			script1.size = 3;
			script1.color = Color.green;
			Destroy(gameObject);
		}
	}
}
