/*
 * Spins each pudding platform about the z axis and carries a landed player around with it. Start
 * picks a random speed, direction and texture. OnTriggerEnter catches the player, turns off its
 * gravity and marks this pudding as input.currentPudding, after which Update keeps the player on
 * its hit point through stickPlayer. preventCollide blocks new triggers until playerSticky is
 * cleared, and passing playerObject.thirdLastPudding makes playerObject.createMore add the next
 * five puddings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class puddingObject : MonoBehaviour {
	private float rotationSpeed;
	public bool clockWise;
	
	public GameObject player;
	
	public bool playerSticky = false;
	
	private Vector3 stickPosition;
	
	private GameObject parentObject;
	
	private Vector3 tmpPlayerPosition;
	
	private GameObject playerHitPosition;
	
	public playerObject playerScript;
	public inputManager input;
	
	public Vector3 tmpDir;
	public bool preventCollide = false;
	
	private List<Texture2D> puddingTex;
	
	private Vector3 rigidbodyForce;
	private Vector3 angularForce;
	private bool addForce;
	
	private Vector3 tmpHitRadius;
	private bool tmpStick;
	// Use this for initialization
	void Start () {
		
		puddingTex = new List<Texture2D>();
		
		puddingTex.Add(Resources.Load("textures/pudding1") as Texture2D);
		puddingTex.Add(Resources.Load("textures/pudding2") as Texture2D);
		puddingTex.Add(Resources.Load("textures/pudding3") as Texture2D);
		puddingTex.Add(Resources.Load("textures/pudding4") as Texture2D);
		
		
		
		parentObject = transform.parent.gameObject;
		
		// Marker for the landing point; as a child it turns with the pudding, and the player is
		// moved onto it every frame.
		playerHitPosition = new GameObject();
		playerHitPosition.name = "tmpHit";
		playerHitPosition.transform.parent = parentObject.transform;
		
		playerScript = parentObject.transform.parent.GetComponentInChildren<playerObject>();
		player = playerScript.player;
		
		input = parentObject.transform.parent.GetComponent<inputManager>();
		
		// Speed ranges from 0.5 up to input.rotationSpeed + 0.5.
		rotationSpeed = input.rotationSpeed * Random.value + 0.5f;
		
		
		float clockWiseTransformer = Random.value - 0.5f;
		float puddingTextureTransformer = Random.value;
		
		if(clockWiseTransformer < 0)
			clockWise = false;
		else
			clockWise = true;
		
		
		MeshRenderer puddingRenderer = parentObject.GetComponent<MeshRenderer>();
		
		// Random.value picks one of the first three textures, each with a one-in-three chance; the
		// finish pudding, whose material createMore names finalMat, keeps its own look.
		if (puddingRenderer.renderer.material.name != "finalMat"){
			if(puddingTextureTransformer < 0.33f) {
				puddingRenderer.renderer.material.SetTexture("_MainTex", puddingTex[0]);
			}
			if(puddingTextureTransformer >= 0.33f && puddingTextureTransformer < 0.66f){
				puddingRenderer.renderer.material.SetTexture("_MainTex", puddingTex[1]);
			}
			if(puddingTextureTransformer >= 0.66f){
				puddingRenderer.renderer.material.SetTexture("_MainTex", puddingTex[2]);
			}
		}
	}
	
	

	
	// Update is called once per frame
	void Update () {
		if(clockWise)
			parentObject.transform.RotateAround(Vector3.forward, rotationSpeed * Time.deltaTime);
		else
			parentObject.transform.RotateAround(Vector3.forward, -rotationSpeed * Time.deltaTime);

		stickPlayer();
		
		// The spin follows the cursor: a pudding to the right of it gets clockWise false, one to
		// the left gets clockWise true.
		if(input.mousePuddingRotation){
			Vector3 mousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector3 mousePosition = new Vector3(mousePos.x, 0.0f, 0.0f);
			
			if(gameObject.transform.position.x > mousePosition.x) 
				clockWise = false;
			if(gameObject.transform.position.x < mousePosition.x)
				clockWise = true;
		}
	}
	
	public void stickyPlayer(bool stick){
		playerSticky = stick;
	}
	
	public Vector3 returnDirection () {
		return tmpDir;
	}
	
	
	/// <summary>
	/// Keeps a stuck player on the hit marker. In slippery mode the marker is unparented and
	/// orbited around this pudding at 30 times rotationSpeed, with the player's up pointing away
	/// from the centre. Otherwise the marker is parented to this object so it turns with it, and
	/// the player spins at the pudding's own rate.
	/// </summary>
	private void stickPlayer () {
		if(playerSticky){
			if(player != null){
				
				if(playerHitPosition != null){
					
					player.transform.position = playerHitPosition.transform.position;
					
					if(playerHitPosition.transform.parent != null){
						playerHitPosition.transform.parent = null;
					}
					
					if(input.mouseSlipperyRotation){
						tmpDir = parentObject.transform.position - playerHitPosition.transform.position;
						tmpDir.Normalize();
						player.transform.up = -tmpDir;
						
						if(clockWise)
							playerHitPosition.transform.RotateAround(gameObject.transform.position, Vector3.forward, 30* rotationSpeed * Time.deltaTime);
						if(!clockWise)
							playerHitPosition.transform.RotateAround(gameObject.transform.position, Vector3.forward, -30* rotationSpeed * Time.deltaTime);
					} else {
						if(playerHitPosition.transform.parent == null){
							playerHitPosition.transform.parent = gameObject.transform;
						}
						if(clockWise)
							player.transform.RotateAround(Vector3.forward, rotationSpeed * Time.deltaTime);
						else
							player.transform.RotateAround(Vector3.forward, -rotationSpeed * Time.deltaTime);
					}
					
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Turns triggers back on only after playerSticky becomes false through stickyPlayer.
	/// </summary>
	IEnumerator collisionDelay () {
		while(playerSticky == true)
		yield return null;
		preventCollide = false;
	}
	
	
	// Custom Script Functions
	
	
	
	void OnTriggerEnter (Collider col) {
		// Any collider that enters while preventCollide is false and the game is unpaused is
		// treated as the player.
		if(!preventCollide)
		if(input.unpaused){
			player = col.gameObject;
			input.currentPudding = gameObject;
			input.playerAirBorn = false;
			
			stickyPlayer(true);
			
			stickPosition = col.gameObject.transform.position;
			
			tmpHitRadius = stickPosition - gameObject.transform.position;
						
			playerHitPosition.transform.position = stickPosition;
			
			tmpPlayerPosition = stickPosition;
			
			tmpDir = parentObject.transform.position - stickPosition;
			tmpDir.Normalize();
			
			Rigidbody body = player.GetComponent<Rigidbody>();
			// Frozen rotation and no gravity hold the player on the surface until playerJump
			// restores both.
			body.freezeRotation = true;
			body.useGravity = false;
			player.transform.up = -tmpDir;
			
			// The respawn point becomes 30 units above this pudding's parent.
			playerScript.playerSpawnLocation = parentObject.transform.position + Vector3.up * 30;
			
			// GetComponentsInChildren counts the player's own Transform, so an arrow is added only
			// while the player has at most one descendant.
			if(player.GetComponentsInChildren<Transform>().Length < 3){
				GameObject arrow = Instantiate(Resources.Load("arrow"), player.transform.position, Quaternion.identity) as GameObject;
				arrow.transform.parent = player.transform;
				arrow.name = "arrow";
				arrow.transform.localPosition = new Vector3(0,10,0);
				arrow.transform.up = -tmpDir;
			}
			
			preventCollide = true;
			StartCoroutine("collisionDelay");
			
			
			
			// Each pass adds five puddings and lowers levelBlocks. From 1 the next batch has no
			// finish, from 0 it ends with the finish pudding, and at -1 no more batches are made.
			if(player.transform.position.x > playerObject.thirdLastPudding.transform.position.x && input.levelBlocks > -1) {
				Camera.main.GetComponent<playerObject>().createMore(5, 0.5f, 2f);
				input.levelBlocks -= 1;
			}

		}
	}
}
