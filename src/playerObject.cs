/*
 * Spawns the player, builds the level of spinning puddings and draws the score display. Start
 * creates the player from the "player" resource, loads the digit textures and the score and token
 * tables, and calls createMore to chain the first five puddings from input.currentPudding. Update
 * runs transformUpdate, which counts down the monster timer and turns inputManager ability flags
 * on or off to match isMonster. Coroutines swap the player's texture for jump and transformation
 * frames, and OnGUI turns crossed score thresholds into tokens before drawing the numbers.
 * puddingObject calls createMore again through Camera.main when the player passes
 * thirdLastPudding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class playerObject : MonoBehaviour {
	public GameObject player;
	public GameObject lastPudding;
	public GameObject secondLastPudding;
	/// <summary>
	/// Static so every puddingObject can read it without a reference; createMore sets it to the
	/// pudding made at index puddingAmount - 3.
	/// </summary>
	public static GameObject thirdLastPudding;
	
	public GameObject gameParent;
	
	private GameObject variablePasserObject;
	
	private MeshRenderer playerRenderer;
	
	private Camera mainCam;
		
	public Vector3 playerSpawnLocation;
	public Transform playerSpawn;
	
	public bool playerJumped = false;
	
	private inputManager input;

	private Rigidbody playerRigidBody;
	
	public int comboTotal;
	
	public int scoreValue;
	private int tmpScoreValue;
	private float scoreZoom;
	
	public string score = string.Empty;
	public string tokens = string.Empty;
	public string combo = string.Empty;
	
	public int multiplierValue = 1;
	private int tmpComboValue;
	private float comboZoom;
	
	public int tokenValue;
	public int comboValue;
	public int comboTotalValue;
	
	/// <summary>
	/// Index of the next threshold to beat in scoreTable and tokenTable; it starts at 1 because
	/// index 0 holds the zero entries.
	/// </summary>
	private int scoreLevel = 1;
	
	public bool isMonster;
	public float transformDuration;
	private float transformTimer;
	public Texture2D[] transformTex;
	public Texture2D[] jumpTex;
	private Texture2D standardTex;
	private bool animationIsPlaying;
	
	/// <summary>
	/// Parallel lists filled in Start: a score above scoreTable[k] awards tokenTable[k] tokens.
	/// </summary>
	private List<int> tokenTable;
	private List<int> scoreTable;
	
	public List<Texture2D> fontTex;
	
	public Texture2D scoreTex;
	public Texture2D tokenTex;
	public Texture2D comboTex;

	public GUIStyle guiScore;
	
	/// <summary>
	/// Pudding spacing used by createMore: each new pudding lands 50 to 55 units to the right and
	/// up to 15 units above or below, before the pull toward y = 0.
	/// </summary>
	private float heightDifference = 30.0f;
	private float arcDensity = 2f;
	private float widthDifference = 50f;
	private float widthVariation = 5f;
	/// <summary>
	/// Upper bound for pickups per gap; Random.value * 8 rounded gives 0 to 8.
	/// </summary>
	private float maxItems = 8f;



	// Use this for initialization
	void Start () {
		comboTotal = 0;
		comboTotalValue = 0;
		scoreLevel = 1;
		scoreValue = 0;
		// Start expects this object's parent to carry an inputManager, which also becomes input
		// below.
		transformDuration = transform.parent.GetComponent<inputManager>().transformDuration;
		
		tokenTable = new List<int>();
		scoreTable = new List<int>();
		fontTex = new List<Texture2D>();
		playerSpawnLocation = playerSpawn.transform.position;
		// The prefab needs a Rigidbody and a MeshRenderer in its children; standardTex is the
		// texture that the jump and reverse-transformation animations restore.
		player = Instantiate(Resources.Load("player"), playerSpawnLocation, Quaternion.identity) as GameObject;
		playerRigidBody = player.GetComponent<Rigidbody>();
		playerRenderer = player.GetComponentInChildren<MeshRenderer>();
		standardTex = (Texture2D)playerRenderer.renderer.material.mainTexture;
		
		fontTex.Add(Resources.Load("textures/digits/0") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/1") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/2") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/3") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/4") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/5") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/6") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/7") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/8") as Texture2D);
		fontTex.Add(Resources.Load("textures/digits/9") as Texture2D);
		
		gameParent = transform.parent.gameObject;
		input = gameParent.GetComponent<inputManager>();
		input.player = player;
		
		
		// lastPudding is still null here, so the first pudding is placed relative to
		// input.currentPudding, which must already be set.
		createMore(5, 0.5f, 2f);
		
		// Centres this object on the spawned player at playingDistance back along z.
		transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -input.playingDistance);
		
		// Rewards by level: passing 5000 gives 5 tokens, passing 11000 gives 10, and so on;
		// scoreLevel moves past index 8 only once the score exceeds 999999999.
		tokenTable.Add(0);
		tokenTable.Add(5);
		tokenTable.Add(10);
		tokenTable.Add(20);
		tokenTable.Add(30);
		tokenTable.Add(40);
		tokenTable.Add(55);
		tokenTable.Add(70);
		tokenTable.Add(99999);
		
		scoreTable.Add(0);
		scoreTable.Add(5000);
		scoreTable.Add(11000);
		scoreTable.Add(17000);
		scoreTable.Add(23000);
		scoreTable.Add(29000);
		scoreTable.Add(35000);
		scoreTable.Add(41000);
		scoreTable.Add(999999999);
	}
	
	void Update () {

		transformUpdate();
	}
	
	// Custom Functions
	
	public void playerJump (Vector3 jumpDirection, float jumpForce, ForceMode force) {
		// Jumps do nothing while playerJumped is true or the game is paused; velocity is zeroed
		// first so the force does not add to leftover motion.
		if (player.GetComponent<Rigidbody>() != null && playerJumped == false) {
			if (!input.pause) {
				player.rigidbody.velocity = Vector3.zero;
				player.rigidbody.AddForce(jumpDirection * jumpForce, force);
				Rigidbody body = player.GetComponent<Rigidbody>();
				// Undoes the frozen rotation and disabled gravity that
				// puddingObject.OnTriggerEnter sets when the player lands.
				body.freezeRotation = false;
				body.useGravity = true;
				playerJumped = true;
				input.playerAirBorn = true;
				
				StartCoroutine(jumpAnimation());
			}
		}
	}
	
	/// <summary>
	/// While input.playerAirBorn stays true, adds half the current velocity as acceleration every
	/// frame, so the player speeds up along its path until a pudding clears the flag.
	/// </summary>
	IEnumerator continuesJump () {
		while (input.playerAirBorn == true) {
			Vector3 playerDirection = player.GetComponent<Rigidbody>().velocity;
			player.rigidbody.AddForce(playerDirection * 0.5f, ForceMode.Acceleration);
			yield return null;
		}
	}
	
	/// <summary>
	/// Shows each jumpTex frame for 0.5 / gameSpeed seconds (0.25 s at gameSpeed 2), then restores
	/// standardTex; it stops early, keeping the current texture, once the player is a monster or a
	/// transformation starts.
	/// </summary>
	IEnumerator jumpAnimation () {
		if(!isMonster){
			for(int i = 0; i < jumpTex.Length; i ++){
				if(isMonster || animationIsPlaying)
					yield break;
				
				playerRenderer.renderer.material.SetTexture("_MainTex", jumpTex[i]);
				yield return new WaitForSeconds(0.5f/input.gameSpeed);
			} 
			playerRenderer.renderer.material.SetTexture("_MainTex", standardTex);
		}
	}
	
	/// <summary>
	/// Plays transformTex forward at 0.3 / gameSpeed seconds per frame, then shows transformToTex,
	/// starts the monster timer at transformDuration and sets isMonster; animationIsPlaying
	/// meanwhile makes jumpAnimation quit.
	/// </summary>
	public IEnumerator transformation(Texture2D transformToTex){
		animationIsPlaying = true;
		for(int i = 0; i < transformTex.Length; i ++){
			playerRenderer.renderer.material.SetTexture("_MainTex", transformTex[i]);
			yield return new WaitForSeconds(0.3f/input.gameSpeed);
		}
		transformTimer = transformDuration;
		playerRenderer.renderer.material.SetTexture("_MainTex", transformToTex);
		isMonster = true;
		animationIsPlaying = false;
	}
	
	/// <summary>
	/// Plays transformTex from index 8 down to 0, so it needs at least nine frames, then shows
	/// transformToTex; isMonster is cleared by transformUpdate, not here.
	/// </summary>
	public IEnumerator backwardsTransformation(Texture2D transformToTex){
		animationIsPlaying = true;
		for(int i = 8; i > -1; i --){
			playerRenderer.renderer.material.SetTexture("_MainTex", transformTex[i]);
			yield return new WaitForSeconds(0.3f/input.gameSpeed);
		}
		playerRenderer.renderer.material.SetTexture("_MainTex", transformToTex);
		animationIsPlaying = false;
	}
	
	/// <summary>
	/// When the timer drops below zero the reverse animation starts and isMonster is cleared at
	/// once, so on the next frame the else branch resets maxJumps to 1 and clears all four flags
	/// while the animation still plays.
	/// </summary>
	void transformUpdate(){
		if(isMonster){
			if(transformTimer >= 0)
				transformTimer -= Time.deltaTime;
			else{
				StartCoroutine(backwardsTransformation(standardTex));
				isMonster = false;
			}
			
			
			// Looked up every frame while the player is a monster; monsterPicked on varPasser
			// chooses which ability is switched on.
			variablePasserObject = GameObject.Find("varPasser");
			
			if(variablePasserObject != null){
				variablePasser varPass = variablePasserObject.GetComponent<variablePasser>();
				// Picking 0 raises maxJumps to 10 unless it is currently 2.
				if(varPass.monsterPicked == 0)
				if(input.maxJumps != 2)
					input.maxJumps = 10;
				if(varPass.monsterPicked == 1)
					input.mousePuddingRotation = true;
				if(varPass.monsterPicked == 2)
					input.mouseSlipperyRotation = true;
				if(varPass.monsterPicked == 3)
					input.coinFollow = true;
				if(varPass.monsterPicked == 4)
					input.swappingGravity = true;
			}
			
			
		} else {
			if(input.maxJumps != 1)
				input.maxJumps = 1;
			
			if(input.mousePuddingRotation == true)
				input.mousePuddingRotation = false;
			
			if(input.mouseSlipperyRotation == true)
				input.mouseSlipperyRotation = false;
			
			if(input.coinFollow == true)
				input.coinFollow = false;
			
			if(input.swappingGravity == true)
				input.swappingGravity = false;
		}
	}
	
	
	
	
	
	// GUI Functions
	
	void OnGUI () {
		GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
		
		// Only one threshold is crossed per call: at scoreLevel 1 a score of 5001 adds 5 tokens
		// and moves to level 2, and a score already past 11000 pays the next 10 tokens on a later
		// call.
		if(scoreValue > scoreTable[scoreLevel]){
			tokenValue += tokenTable[scoreLevel];
			scoreLevel ++;
		}
		
		// Tokens are loaded from varPasser only while variablePasserObject is null;
		// transformUpdate also sets that field, and after that the load stops.
		if(variablePasserObject == null){
			if(GameObject.Find("varPasser") != null){
				variablePasserObject = GameObject.Find("varPasser");
				variablePasser varPass = variablePasserObject.GetComponent<variablePasser>();
				tokenValue = varPass.playerTokens;
			}
		}
		
		// A changed score sets scoreZoom to 10, which enlarges the digits and shrinks by 5 per
		// second, so the score is back to normal size in about two seconds; the combo display uses
		// 20 and 10 per second the same way.
		if(scoreValue != tmpScoreValue){
			scoreZoom = 10f;
		}
		
		tmpScoreValue = scoreValue;
		
		// The zoom can dip slightly below zero for one call before it is clamped.
		if(scoreZoom < 0)
			scoreZoom = 0;
		else
			scoreZoom -= Time.deltaTime * 5f;
		
		
		if(comboTotalValue != tmpComboValue){
			comboZoom = 20f;
		}
		
		tmpComboValue = comboTotalValue;
		
		if(comboZoom < 0)
			comboZoom = 0;
		else
			comboZoom -= Time.deltaTime * 10f;
		
		// Sizes follow the screen: at 1920 by 1080, scaleWidth is 1.92 and scaleHeight 1.62, so a
		// 30-unit digit is about 58 by 49 pixels.
		float scaleWidth = 0.001f * Screen.width;
		float scaleHeight = 0.0015f * Screen.height;
		
		
		
		// Score
		GUI.DrawTexture(new Rect(20, 15, scoreTex.width * scaleWidth, 40 * scaleHeight), scoreTex);
		// Digits start just right of the label, and glyph size and spacing both grow by scoreZoom.
		drawNumber(scoreValue, (scoreTex.width * scaleWidth) + 20, 20, (30 + (scoreZoom)) * scaleWidth, (30 + (scoreZoom)) * scaleHeight , (20 + (scoreZoom)) * scaleWidth);
		// Tokens

		GUI.DrawTexture(new Rect(20, 55, tokenTex.width * scaleWidth, 40 * scaleHeight), tokenTex);
		drawNumber(tokenValue, (tokenTex.width * scaleWidth) + 20, 60, 30 * scaleWidth, 30 * scaleHeight, 20 * scaleWidth);

		
		// Combo
		GUI.DrawTexture(new Rect(Screen.width - comboTex.width * scaleWidth - 150 * scaleWidth, Screen.height - comboTex.height * scaleHeight - 20 * scaleHeight, (comboTex.width + comboZoom) * scaleWidth, (comboTex.height + comboZoom) * scaleHeight), comboTex);
		// The combo label and digits sit 150 scaled units from the right edge near the bottom, and
		// both grow with comboZoom.
		drawNumber(comboTotalValue, Screen.width - 150 * scaleWidth, Screen.height - comboTex.height * scaleHeight + 5 * scaleHeight, (40 + (comboZoom)) * scaleWidth, (40 + (comboZoom)) * scaleHeight , (30 + (comboZoom)) * scaleWidth);
		
		
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Draws each decimal digit of number from fontTex, left to right, charSpacing apart.
	/// </summary>
	void drawNumber (int number, float left, float top, float charWidth, float charHeight, float charSpacing){
		int i = 0;
				
				List<string> digits = new List<string>();
		// Each character is parsed back to 0 to 9 and used as the fontTex index; 307 draws
		// textures 3, 0 and 7 at left, left + charSpacing and left + 2 charSpacing.
		int maxIterations = number.ToString().Length;
				
				for (i = 0; i < maxIterations; i ++) {
					digits.Add("0");
					
					digits[i] = number.ToString().Substring(i,1);
					int value = System.Int32.Parse(digits[i]);
					GUI.DrawTexture(new Rect(i * charSpacing + left, top, charWidth, charHeight), fontTex[value]);
				}
				
				digits.Clear();
		
	}
	
	
	
	
	// Level Generation
	
	public void createMore (int puddingAmount, float offsetPuddingHeights, float maxScale) {
		// Adds puddingAmount puddings in a chain, each placed from the one before through
		// lastPudding and parented to this object's parent. Iteration 1 builds from lastPudding,
		// or from input.currentPudding when there is none yet. A later final iteration becomes the
		// finish pudding once input.levelBlocks is 0 or less, and every other iteration is an
		// ordinary pudding with 0 to 8 pickups on the gap before it.
		int i = 1;
		
		// Each spawn moves x by 50 to 55 and y by up to 15 either way, minus half the previous
		// pudding's y. After a pudding at y = 20 the next lands between y = -5 and 25; scale runs
		// from 1 to 1 + maxScale.
		for (i = 1; i < puddingAmount+1; i ++) {
			
			
			if (i < 2) {	// First instance created, so it sticks to the original pudding
				// Set to the spawned pudding in one of the two branches below.
				GameObject hitObject = null;
				
				// This branch reassigns lastPudding, so the null check below then fails and only
				// one of the two branches spawns.
				if (lastPudding != null) {
					// Spawn pudding
					hitObject = Instantiate(Resources.Load("pudding"), lastPudding.transform.position + new Vector3(Random.value * widthVariation + widthDifference, (Random.value - 0.5f) * heightDifference - offsetPuddingHeights * lastPudding.transform.position.y, 0), Quaternion.Euler(new Vector3(90, 180, 0))) as GameObject;
					
					// Scale pudding
					hitObject.transform.localScale = Vector3.one * (Random.value * maxScale + 1);
					
					// parent pudding to game object
					hitObject.transform.parent = transform.parent;
					
					
					// Spawn gadgets
					float itemCount = Mathf.RoundToInt(Random.value * maxItems);
					// Pickups lie on a circle through both puddings, centred on the ending point:
					// the midpoint moved by half the gap turned 90 degrees.
					for (float e = 1; e < itemCount + 1; e ++) {
						// Half the gap between the two puddings.
						Vector3 baseHeightVector = (hitObject.transform.position - lastPudding.transform.position) / 2;
						
						
						// visual representation of the following transforms
						GameObject visualCenterBetweenPoints = new GameObject();
						visualCenterBetweenPoints.transform.position = lastPudding.transform.position + baseHeightVector;
						
						Quaternion center90Deg = Quaternion.AngleAxis(-90, Vector3.forward);
						Vector3 centerUpVector = center90Deg * baseHeightVector;
						
						// visual representation of the following transforms
						GameObject visualEndingPoint = new GameObject();
						visualEndingPoint.transform.position = lastPudding.transform.position + baseHeightVector + centerUpVector;
						
						Vector3 centerSpawnPointVector = visualEndingPoint.transform.position - lastPudding.transform.position;
						Vector3 spawnPointHitObject = visualEndingPoint.transform.position - hitObject.transform.position;
						
						// With both puddings at the same z, the two vectors are equal in length
						// and perpendicular, so this comes to 90 - 40 = 50 degrees.
						float angleFromSpawnToEnd = Vector3.Angle(centerSpawnPointVector, spawnPointHitObject) - 40;
						
						
						// Pickup e of itemCount is turned 110 + 50 * e / (itemCount + 1) degrees;
						// for four pickups that is 120, 130, 140 and 150.
						Quaternion gadgetAngle = Quaternion.AngleAxis(110 +(e / (itemCount + 1) * angleFromSpawnToEnd), Vector3.forward);
						Vector3 gadgetArc = gadgetAngle * centerSpawnPointVector;
						
						Vector3 gadgetSpawnLocation = (lastPudding.transform.position + centerSpawnPointVector) + gadgetArc;
						
						
						// Spawn gadget
						GameObject gadgetInstantiate = Instantiate(Resources.Load("gadget"), gadgetSpawnLocation, Quaternion.Euler(new Vector3(90, 0, 0))) as GameObject;
						gadgetInstantiate.transform.parent = gameParent.transform;
						
						// The two helper objects only held positions and are removed in the same
						// iteration.
						Destroy(visualCenterBetweenPoints);
						Destroy(visualEndingPoint);
					}
					lastPudding = hitObject;			// set up next pudding
				}
				
				// The x offset is 10 less here, so the first pudding of a level sits 40 to 45
				// units past the current pudding.
				if (lastPudding == null) {
					// Spawn pudding
					hitObject = Instantiate(Resources.Load("pudding"), input.currentPudding.transform.position + new Vector3(Random.value * widthVariation + widthDifference - 10, (Random.value - 0.5f) * heightDifference - offsetPuddingHeights * input.currentPudding.transform.position.y, 0), Quaternion.Euler(new Vector3(90, 180, 0))) as GameObject;
					
					// Scale pudding
					hitObject.transform.localScale = Vector3.one * (Random.value * maxScale + 1);
					
					// parent pudding to game object
					hitObject.transform.parent = transform.parent;
					
					
					// Spawn gadgets
					float itemCount = Mathf.RoundToInt(Random.value * maxItems);
					for (float e = 1; e < itemCount + 1; e ++) {
						Vector3 baseHeightVector = (hitObject.transform.position - input.currentPudding.transform.position) / 2;
						
						
						// visual representation of the following transforms
						GameObject visualCenterBetweenPoints = new GameObject();
						visualCenterBetweenPoints.transform.position = input.currentPudding.transform.position + baseHeightVector;
						
						Quaternion center90Deg = Quaternion.AngleAxis(-90, Vector3.forward);
						Vector3 centerUpVector = center90Deg * baseHeightVector;
						
						// visual representation of the following transforms
						GameObject visualEndingPoint = new GameObject();
						visualEndingPoint.transform.position = input.currentPudding.transform.position + baseHeightVector + centerUpVector;
						
						Vector3 centerSpawnPointVector = visualEndingPoint.transform.position - input.currentPudding.transform.position;
						Vector3 spawnPointHitObject = visualEndingPoint.transform.position - hitObject.transform.position;
						
						float angleFromSpawnToEnd = Vector3.Angle(centerSpawnPointVector, spawnPointHitObject) - 40;
						
						
						Quaternion gadgetAngle = Quaternion.AngleAxis(110 +(e / (itemCount + 1) * angleFromSpawnToEnd), Vector3.forward);
						Vector3 gadgetArc = gadgetAngle * centerSpawnPointVector;
						
						Vector3 gadgetSpawnLocation = (input.currentPudding.transform.position + centerSpawnPointVector) + gadgetArc;
						
						
						// Spawn gadget
						GameObject gadgetInstantiate = Instantiate(Resources.Load("gadget"), gadgetSpawnLocation, Quaternion.Euler(new Vector3(90, 0, 0))) as GameObject;
						gadgetInstantiate.transform.parent = gameParent.transform;
						
						Destroy(visualCenterBetweenPoints);
						Destroy(visualEndingPoint);
					}
					lastPudding = hitObject;			// set up next pudding
				}
				
			} else if (i == puddingAmount && input.levelBlocks <= 0) {	// Final block
				// Spawn pudding
				GameObject finishObject = Instantiate(Resources.Load("pudding"), lastPudding.transform.position + new Vector3(Random.value * widthVariation + widthDifference, (Random.value - 0.5f) * heightDifference - offsetPuddingHeights * lastPudding.transform.position.y, 0), Quaternion.Euler(new Vector3(90, 180, 0))) as GameObject;
				
				// Scale pudding
				finishObject.transform.localScale = Vector3.one * (Random.value * maxScale + 1);
					
				// parent pudding to game object
				finishObject.transform.parent = transform.parent;
				
				// name finish block
				MeshRenderer finishRenderer = finishObject.GetComponent<MeshRenderer>();
				// puddingObject checks for the name "finalMat" and then keeps this material
				// instead of giving the pudding a random texture.
				finishRenderer.renderer.material = Resources.Load("textures/finalPuddingMat") as Material;
				finishRenderer.renderer.material.name = "finalMat";
				
				finishObject.name = "finish";
				
				
				input.finalPudding = finishObject;
					
			} else {	// Other instances
				
				// Spawn pudding
				GameObject hitObject = Instantiate(Resources.Load("pudding"), lastPudding.transform.position + new Vector3(Random.value * widthVariation + widthDifference, (Random.value - 0.5f) * heightDifference - offsetPuddingHeights * lastPudding.transform.position.y, 0), Quaternion.Euler(new Vector3(90, 180, 0))) as GameObject;
				
				// Scale pudding
				hitObject.transform.localScale = Vector3.one * (Random.value * maxScale + 1);
				
				// parent pudding to game object
				hitObject.transform.parent = transform.parent;
				
				// With five puddings these are the ones made at i = 3 and i = 2; puddingObject
				// extends the level once the player's x passes thirdLastPudding.
				if (i == puddingAmount - 2)
					secondLastPudding = hitObject;
				if (i == puddingAmount - 3)
					thirdLastPudding = hitObject;
				
				// Spawn gadgets
				float itemCount = Mathf.RoundToInt(Random.value * maxItems);
				for (float e = 1; e < itemCount + 1; e ++) {
					Vector3 baseHeightVector = (hitObject.transform.position - lastPudding.transform.position) / 2;
					
					
					// visual representation of the following transforms
					GameObject visualCenterBetweenPoints = new GameObject();
					visualCenterBetweenPoints.transform.position = lastPudding.transform.position + baseHeightVector;
					
					Quaternion center90Deg = Quaternion.AngleAxis(-90, Vector3.forward);
					Vector3 centerUpVector = center90Deg * baseHeightVector;
					
					// visual representation of the following transforms
					GameObject visualEndingPoint = new GameObject();
					visualEndingPoint.transform.position = lastPudding.transform.position + baseHeightVector + centerUpVector;
					
					Vector3 centerSpawnPointVector = visualEndingPoint.transform.position - lastPudding.transform.position;
					Vector3 spawnPointHitObject = visualEndingPoint.transform.position - hitObject.transform.position;
					
					float angleFromSpawnToEnd = Vector3.Angle(centerSpawnPointVector, spawnPointHitObject) - 40;
					
					
					Quaternion gadgetAngle = Quaternion.AngleAxis(110 +(e / (itemCount + 1) * angleFromSpawnToEnd), Vector3.forward);
					Vector3 gadgetArc = gadgetAngle * centerSpawnPointVector;
					
					Vector3 gadgetSpawnLocation = lastPudding.transform.position + centerSpawnPointVector + gadgetArc;
					
					
					
					// Spawn gadget
					Destroy(visualCenterBetweenPoints);
					Destroy(visualEndingPoint);
					
					GameObject gadgetInstantiate = null;
					// A single item becomes a multiplier or a transform pickup at even odds.
					if (itemCount == 1) {
						float spawnRandomTransformer = Random.value;
						if (spawnRandomTransformer > 0.5f)
							gadgetInstantiate = Instantiate(Resources.Load("multiplier"), gadgetSpawnLocation, Quaternion.Euler(new Vector3(90, 180, 0))) as GameObject;
						else
							gadgetInstantiate = Instantiate(Resources.Load("transformObject"), gadgetSpawnLocation, Quaternion.Euler(new Vector3(90, 180, 0))) as GameObject;
						
					} else {
						// Plain gadgets are rotated 90, 0, 0, while multiplier and transform
						// pickups are rotated 90, 180, 0.
						gadgetInstantiate = Instantiate(Resources.Load("gadget"), gadgetSpawnLocation, Quaternion.Euler(new Vector3(90, 0, 0))) as GameObject;
					}
					// Every pickup on these gaps is named extraCoin, whatever its prefab.
					gadgetInstantiate.name = "extraCoin";
					gadgetInstantiate.transform.parent = gameParent.transform;
				}
				
				
				lastPudding = hitObject;			// set up next pudding
			}
		}
	}
	
	
	
}
