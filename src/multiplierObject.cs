/*
 * A pickup that, when the player's collider enters its trigger, adds one to the multiplier on the
 * main camera's playerObject. It then plays a catch sound if effects are on, spawns a small green
 * flash and destroys itself. Its parent must hold inputManager, and Start takes the player
 * reference from it.
 */
using UnityEngine;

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
		// Looked up for every collider that enters, including ones that are not the player.
		playerObject playerScript = (playerObject)Camera.main.GetComponent("playerObject");
		if (col.gameObject == player)
		{
			playerScript.multiplierValue += 1;
			if (hudMenuButton.sfxOn){
				input.playerSoundSource.audio.clip = catchThis;
				input.playerSoundSource.Play();
			}
				// Configures the flash for glow, light and sparks only, at size 3 and green.
				GameObject explosion = Instantiate(Resources.Load("expFlash"), transform.position, Quaternion.identity) as GameObject;
			Detonator detonator = (Detonator)explosion.GetComponent("Detonator");
			detonator.autoCreateFireball = false;
			detonator.autoCreateForce = false;
			detonator.autoCreateGlow = true;
			detonator.autoCreateHeatwave = false;
			detonator.autoCreateLight = true;
			detonator.autoCreateShockwave = false;
			detonator.autoCreateSmoke = false;
			detonator.autoCreateSparks = true;
			detonator.size = 3;
			detonator.color = Color.green;
			// Removes the pickup so the multiplier is raised once per item.
			Destroy(gameObject);
		}
	}
}
