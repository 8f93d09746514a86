using UnityEngine;

/// <summary>
/// Pickup that turns the player into the picked monster for a while, with the catch sound.
/// </summary>
public class transformObject : MonoBehaviour {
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

	 void OnTriggerEnter(Collider col){
		if (col.gameObject == player)
		{
			if (hudMenuButton.sfxOn){
				input.playerSoundSource.audio.clip = catchThis;
				input.playerSoundSource.Play();
			}
			// Runs on the camera's playerObject, so the form outlasts this pickup.
			playerObject playerScript = (playerObject)Camera.main.GetComponent("playerObject");
			variablePasser varPass = GameObject.Find("varPasser").GetComponent<variablePasser>();
			playerScript.StartCoroutine(playerScript.transformation(Resources.Load("textures/monster" + varPass.monsterPicked) as Texture2D));
			Destroy(gameObject);
		}
	}
}
