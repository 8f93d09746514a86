/*
 * Runs one play session of the level. Each frame it sets up and updates audio, applies the pause
 * state to the time scale, picks the puddings ahead of and behind the player, moves the camera,
 * HUD buttons and backdrop, and checks for the end. Jumps are read from the mouse in the physics
 * step. A start coroutine shows a timed texture countdown while Update pins the player to its
 * spawn point, then clears its velocity and re-enables input. Shared flags (pause, unpaused,
 * playerDead) and the externally assigned currentPudding tie these steps together. Death or
 * reaching finalPudding shows the score screen and stores tokens and the high score in
 * PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class inputManager : MonoBehaviour
{
	
	/// <summary>
	/// The camera is kept at z = -playingDistance whenever camFollow moves it.
	/// </summary>
	public float playingDistance;
	public bool jumped;
	public GameObject player;
	public playerObject playerScript;
	/// <summary>
	/// Counts down in inputJump; when it reaches zero the player's playerJumped flag is cleared so
	/// another jump can start. Starting at 3 delays that first clear.
	/// </summary>
	private float jumpTimer = 3f;
	private float jumpDuration = 1f;
	/// <summary>
	/// Jumps made since the player last stuck to a pudding; reset to 0 while the current pudding
	/// reports playerSticky.
	/// </summary>
	private int jumpAmount;
	/// <summary>
	/// The aimed jump is allowed while jumpAmount &lt; maxJumps; the weaker follow-up jump allows
	/// one more.
	/// </summary>
	public int maxJumps=1;
	private float jumpForce = 1500f;
	
	/// <summary>
	/// Weights applied to the x and y gap between puddings in the aimed-jump force formula.
	/// </summary>
	private float xForce = 7.5f;
	private float yForce = 15f;
	
	public bool playerAirBorn=true;
	public bool mousePuddingRotation;
	public bool mouseSlipperyRotation;
	public bool coinFollow;
	public bool swappingGravity;
	
	/// <summary>
	/// Filled in Start with every child Transform, including this object's own transform.
	/// </summary>
	public Transform[] puddings;
	public GameObject currentPudding;
	public Camera mainCam;
	public float followSpeed = 1f;
	/// <summary>
	/// Time scale used whenever the game is not paused; it also shortens each countdown step (3 /
	/// gameSpeed).
	/// </summary>
	public float gameSpeed = 2f; 

	/// <summary>
	/// Target orthographic size; the scroll wheel changes it and the camera eases toward it.
	/// </summary>
	public float camZoomValue = 25f;
	public float maxZoom = 40f;
	public float minZoom = 10f;
	public float transformDuration = 60f;
	/// <summary>
	/// Added to the target size while airborne, so the view widens by 30 units during a jump.
	/// </summary>
	float jumpZoom = 30f;
	public float sideCamOffset =15f;
	
	SmoothFollow smooth;
	public float rotationSpeed;
	public bool camRotate;
	public bool camPerspective;	
	
	public bool hooverButton;
	
	/// <summary>
	/// Tiles are spaced backGroundWidth - bgOffset = 129.8 apart, so neighbouring 130-wide tiles
	/// overlap slightly.
	/// </summary>
	int backGroundWidth =130;
	/// <summary>
	/// Number of tiles spawned after Start; its parity picks the texture and it sets the next spawn
	/// threshold.
	/// </summary>
	private int backGroundCount;
	List<GameObject> backGrounds;
	private float bgOffset=0.2f;
	
	public GameObject nextPudding;
	public GameObject previousPudding;
	
	public int levelBlocks =20;
	
	private GameObject sky;
	
	/// <summary>
	/// Multiplier for HUD z depths, e.g. -50 * 0.5 = -25, which places HUD objects between the
	/// camera and the world.
	/// </summary>
	public float guiLayer= 0.5f;
	
	public Texture2D[] startAnimationTex;
	private GameObject startAnimation;
	private bool animateStart;
	
	public bool playerDead;
	
	public GameObject finalPudding;
	private bool endOfGame;
	
	/// <summary>
	/// Gates jump input; held false while pauseDelay counts down after a pause.
	/// </summary>
	public bool unpaused =true;
	
	private AudioListener audioListener;
	
	AudioClip music;
	AudioSource musicSource;
	
	AudioClip catchItem;
	AudioClip scream;
	AudioClip jumpSound;
	AudioClip goSound;
	
	public AudioSource playerSoundSource;
	bool addedSound;
	
	GameObject audioListenerSource;
	
	public GameObject tmpSourceObject;
	
	/// <summary>
	/// A 180° turn about y, applied to every menu object spawned here.
	/// </summary>
	Quaternion pauseObjectRotation = Quaternion.Euler(new Vector3(0,180,0));
	
 	GameObject pauseButton;
	GameObject musicButton;
	GameObject sfxButton;
	GameObject scoreMenu;
	GameObject scoreReplay;
	GameObject scoreMenuMenu;
	bool scoreMenuLoaded;
	GameObject scoreText;
	GameObject scoreCombo;
	GameObject scoreComboBonus;
	
	/// <summary>
	/// Last non-zero deltaTime, so aTime keeps advancing at that rate while deltaTime is 0 during
	/// pause.
	/// </summary>
	public float tmpDeltaTime;
	public float aTime;
	
	void Start ()
	{
		// The time scale is set first, because the countdown's WaitForSeconds uses scaled time.
		Time.timeScale =gameSpeed;
		tmpDeltaTime = Time.deltaTime;
		
		guiLayer= 0.5f;
		hudMenuButton.buttonPressed = false;
		
		levelBlocks =20;
		
		// HUD buttons spawn near the camera and are parented to this object; camFollow repositions
		// them every frame.
		pauseButton = Instantiate(Resources.Load("menu/pauseButton"),new Vector3(mainCam.transform.position.x + 10,mainCam.transform.position.y + 10,guiLayer*-9 ),pauseObjectRotation) as GameObject;
		pauseButton.name = "pauseButton";
		pauseButton.transform.parent = gameObject.transform;
		
		musicButton = Instantiate(Resources.Load("menu/hudMusicButton"),new Vector3(mainCam.transform.position.x + 10,mainCam.transform.position.y + 10,guiLayer*-9 ),pauseObjectRotation) as GameObject;
		musicButton.name = "hudMusicButton";
		musicButton.transform.parent = gameObject.transform;
		
		sfxButton = Instantiate(Resources.Load("menu/hudSFXButton"),new Vector3(mainCam.transform.position.x + 10,mainCam.transform.position.y+ 10,guiLayer*-9 ),pauseObjectRotation) as GameObject;
		sfxButton.name = "hudSFXButton";
		sfxButton.transform.parent = gameObject.transform;
		
		
		// GetComponentsInChildren also returns this object's own transform.
		puddings = GetComponentsInChildren<Transform>();
		
		
		mainCam = Camera.mainCamera;
		
		
		// Perspective mode disables the ortho zoom logic in camZoom and camFollow's size easing
		// has no visible effect.
		if(camPerspective)
			mainCam.orthographic = false;
		else{
				mainCam.orthographic=true;
				mainCam.orthographicSize = camZoomValue;
		}	
			
		
		
		backGrounds = new List<GameObject>();
			// Four initial tiles at x = (i - 1) * 129.8, i.e. -129.8, 0, 129.8 and 259.6,
			// alternating background1 (even i) and background2 (odd i).
			for(int i =0; i<4; i++)
			{
			if(i %2 ==0)
			{
			GameObject bgObjectClone = Instantiate(Resources.Load("background1"),new Vector3(((i - 1) * (backGroundWidth - bgOffset)),0,20), Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
			backGrounds.Add(bgObjectClone);
			}
			else 
			{
			GameObject bgObjectClone = Instantiate(Resources.Load("background2"),new Vector3(((i - 1) * (backGroundWidth - bgOffset)),0,20), Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
			backGrounds.Add(bgObjectClone);
			}
		}
		// The sky sits at z 30, behind the background tiles at z 20.
		sky = Instantiate(Resources.Load("sky"),new Vector3(0,0,30),Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
		
		
		music = Resources.Load("sound/music") as AudioClip;
		scream = Resources.Load("sound/scream") as AudioClip;
		goSound = Resources.Load("sound/321") as AudioClip;
		
		StartCoroutine(StartAnimation());
	}
	
	void Update ()
	{
		// Sound setup runs first because it resolves player and playerScript from the main camera.
		soundUpdate();		
		
		pauseUpdate();
		puddingUpdate();
		
		// While the countdown overlay exists, it is kept centred on the camera and the player is
		// held at its spawn point.
		if(startAnimation!=null && player!=null)
		{
			startAnimation.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y,guiLayer*-45 );
			player.transform.position = playerScript.playerSpawnLocation;
		}
		// The later steps read positions the camera and player have this frame: gravity first,
		// then camera, zoom, backdrop and end check.
		reverseGravity();
		
		camFollow();
		
		camZoom();
		
		continueBackGround();
		
		endGame();
	}
	
	void soundUpdate()
	{
		// One-time audio setup, performed on the first frame a player exists; addedSound keeps it
		// from repeating.
		if(player!=null && !addedSound)
		{

			// playerScript is taken from the main camera, and player is replaced by the object
			// that script refers to.
			playerScript = mainCam.GetComponent<playerObject>();
			player = playerScript.player.gameObject;
			
			// The "audioCenter" object carries both the listener and the music source, so music
			// stays at the listener's position.
			audioListenerSource = new GameObject();
			audioListenerSource.name = "audioCenter";
			audioListenerSource.transform.parent = gameObject.transform;
			
			playerSoundSource = player.AddComponent<AudioSource>();
			// Doppler is disabled so fast player motion does not bend the pitch of its sounds.
			playerSoundSource.dopplerLevel =0;
			playerSoundSource.volume = 0.3f;
			
			
			musicSource = audioListenerSource.AddComponent<AudioSource>();
			audioListener = audioListenerSource.AddComponent<AudioListener>();
			
			musicSource.audio.clip = music;
			musicSource.Play();
			musicSource.loop = true;
			musicSource.volume = 0.1f;
			
			
			jumpSound = Resources.Load("sound/jumpSound") as AudioClip;
			
			addedSound = true;
		}
		
		// The listener follows the player's x and y at z 0, so 3D sounds are heard relative to the
		// player.
		audioListenerSource.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, 0);
		// Muting sets the volume to 0 instead of stopping the source, so the music loop keeps its
		// place.
		if(hudMenuButton.musicOn)
			musicSource.volume =0.1f;
		else
			musicSource.volume =0f;
		
	}
	
	
	void puddingUpdate()
	{
		// Scans every child each frame. Only "pudding(Clone)" objects count, and nothing is
		// updated once the player is dead.
		foreach(Transform thisPudding in GetComponentsInChildren<Transform>())
		{
			if(thisPudding.gameObject.name == "pudding(Clone)" && !playerDead)
			{
				// Next pudding window: beyond the player by the current pudding's half-width + 5
				// and under 75 ahead. With player x 100 and extents 10 the window is 115 to 175.
				// Later matches in hierarchy order overwrite earlier ones.
				if(thisPudding.transform.position.x > player.transform.position.x +currentPudding.GetComponentInChildren<Collider>().bounds.extents.x+5)
				{
					if(thisPudding.transform.position.x	<player.transform.position.x+75)
						nextPudding = thisPudding.gameObject;
				}
				// Previous pudding window: behind the player, within 50 units.
				if(thisPudding.transform.position.x < player.transform.position.x)
				{
					if(thisPudding.transform.position.x	> player.transform.position.x - 50)
							previousPudding = thisPudding.gameObject;
				}
			}
		}
	}
	
	IEnumerator StartAnimation()
	{
		// While animateStart is set, pauseUpdate leaves Time.timeScale alone.
		animateStart = true;
				
		 // The countdown sound plays from a temporary object at the origin; OnGUI pauses and
		 // resumes it with the pause state.
		 if(hudMenuButton.sfxOn)
			{
				tmpSourceObject = new GameObject();
				AudioSource tmpSource = tmpSourceObject.AddComponent<AudioSource>();
				tmpSourceObject.transform.position = Vector3.zero;
				tmpSource.audio.clip = goSound;
				tmpSource.dopplerLevel = 0;
				tmpSource.Play();
				
			}
		

			startAnimation =Instantiate(Resources.Load("startAnimation"),new Vector3(mainCam.transform.position.x, mainCam.transform.position.y,-50 ), Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
			// Each texture is shown for 3 / gameSpeed scaled seconds. With gameSpeed 2 and
			// timeScale 2 that is 1.5 game seconds, about 0.75 real seconds. A pause freezes the
			// wait.
			for(int i=0; i < startAnimationTex.Length; i++)
			{
				startAnimation.renderer.material.SetTexture ("_MainTex", startAnimationTex[i]);
				yield return new WaitForSeconds(3/gameSpeed);
				
			}
		
			Destroy(startAnimation);
		Destroy(tmpSourceObject);
		animateStart = false;
		
		// Clears any velocity built up while the player was pinned to its spawn point.
		player.rigidbody.velocity = Vector3.zero;
		
		// Input is enabled immediately, with no lockout delay.
		pauseDelay = 0;
		unpaused = true;
	}
	
	void FixedUpdate ()
	{
		// Jump input is polled in the physics step, so the forces line up with physics updates.
		inputJump();
	}
	
	void inputJump(){
		if(!hooverButton && unpaused)
		{
			//control jump input
			if(Input.GetMouseButton (0)) 
			{

				// Aimed jump: needs no jump in progress, jumps below maxJumps, and a non-monster
				// player.
				if(!playerScript.playerJumped && jumpAmount < maxJumps && !playerScript.isMonster)
				{	
					
					puddingObject currentPuddingScript = currentPudding.GetComponent<puddingObject>();
					
					{
						

						if(hudMenuButton.sfxOn)
						{
							playerSoundSource.audio.clip = jumpSound;
							playerSoundSource.Play();
						}
						
						
						// Jumps go along the player's local up axis, whatever its rotation.
						Vector3 jumpDirection = player.transform.up;

						jumpDirection.Normalize();
						
						float tmpForce = jumpForce;
					
						float nextXForce = jumpForce;
						float nextYForce = jumpForce;
						
						// Aiming needs both neighbours. The player's side of the current pudding's
						// centre picks the target. Exactly at the centre, the distance stays zero
						// and the force works out to jumpForce.
						if(nextPudding !=null && previousPudding!=null)
						{
							Vector3 distance = Vector3.zero;
							
							if(player.transform.position.x > currentPudding.transform.position.x)
							 distance = nextPudding.transform.position - currentPudding.transform.position;
						
							if(	player.transform.position.x < currentPudding.transform.position.x)
								 distance = previousPudding.transform.position - currentPudding.transform.position;
							
							nextYForce = distance.y;
							nextXForce = distance.x;
							
							// Averages two scaled terms. With jumpForce 1500 and a gap of (20, 5):
							// (1500 + 150 + 1500 + 75) / 2 = 1612.5. A gap of (-20, 0) gives 1425.
							tmpForce = (jumpForce + (nextXForce*xForce)+jumpForce+(nextYForce*yForce))/2; 
						}
						

						
						// Any child named "arrow" is removed before the jump.
						Transform[] playerParts =player.GetComponentsInChildren<Transform>();
						foreach(Transform playerPart in playerParts)
						{
							if(playerPart.gameObject.name == "arrow")
								Destroy(playerPart.gameObject);  
						}
						

														
						playerScript.playerJump(jumpDirection, tmpForce, ForceMode.Acceleration);
						
						// Clearing playerSticky keeps the reset at the bottom from zeroing
						// jumpAmount in this same step. The timer is set to 1 second.
						jumpAmount++;
						
						currentPuddingScript.playerSticky = false;
						jumpTimer = jumpDuration;
					}
					
						
				}
				// Follow-up jump, evaluated after the first branch and without the monster check.
				// Whether both branches run in one step depends on whether playerJump has set
				// playerJumped.
				if(!playerScript.playerJumped && jumpAmount < maxJumps+1)
				{

					
					puddingObject currentPuddingScript = currentPudding.GetComponent<puddingObject>();
					
					
					if(hudMenuButton.sfxOn)
						{
							playerSoundSource.audio.clip = jumpSound;
							playerSoundSource.Play();
						}
					
					Transform[] playerParts =player.GetComponentsInChildren<Transform>();
						foreach(Transform playerPart in playerParts)
						{
							if(playerPart.gameObject.name == "arrow")
								Destroy(playerPart.gameObject);  
						}
						
						Vector3 jumpDirection = player.transform.up;
	
						jumpDirection.Normalize();
							
						jumpAmount++;
						// Force decays per jump after incrementing: jumpForce / 15 = 100, so the
						// first jump gets 1400 and the second 1300.
						float tmpForce = jumpForce - jumpAmount *(jumpForce/15);
						
						currentPuddingScript.playerSticky = false;
						playerScript.playerJump(jumpDirection, tmpForce, ForceMode.Acceleration);
						
						// Half the normal wait (0.5 s) before playerJumped is cleared.
						jumpTimer = jumpDuration/2;
				}	
			}
				
			// While above zero, the timer drops by the fixed step each call; at zero it clears
			// playerJumped.
			if(jumpTimer <= 0 )
			{
				playerScript.playerJumped=false;
	
			}
				else
				jumpTimer -=Time.deltaTime;
			
			
			
			
			// Standing on a sticky pudding restores the full jump allowance.
			if(currentPudding!= null)
			{
				
				if(currentPudding.GetComponent<puddingObject>().playerSticky){
					jumpAmount=0;
				}
			}
		}
	
		
	}
	
	void camZoom()
	{
		if(!camPerspective)
		{
			// Scrolling up shrinks the size (zooms in) at 250 units per second. The bound is
			// checked before the step, so the value can pass minZoom or maxZoom by one frame's
			// step.
			if(Input.GetAxis("Mouse ScrollWheel") >0 && camZoomValue >= minZoom)
			{
				camZoomValue -= Time.deltaTime *250;
			}
			if(Input.GetAxis("Mouse ScrollWheel") <0 && camZoomValue <= maxZoom)
			{
				camZoomValue += Time.deltaTime *250;
			}
			// Eases the actual size toward the target at a rate of 3 per second.
			mainCam.orthographicSize = Mathf.Lerp(mainCam.orthographicSize, camZoomValue,Time.deltaTime*3f);
		}
	}
	
	/// <summary>
	/// Seconds of input lockout after unpausing; pauseUpdate counts it down and StartAnimation
	/// zeroes it.
	/// </summary>
	public float pauseDelay;
	
	GameObject pauseMenu;
	GameObject pauseNo;
	GameObject pauseYes;
	GameObject pauseMenuResume;
	GameObject pauseMenuMenu; 
	GameObject pauseReplay;
	GameObject pauseHelp;
	GameObject pauseRestart;
	GameObject pauseQuit;
	/// <summary>
	/// Ensures the pause menu is built only once per pause.
	/// </summary>
	bool pauseScreenStart;
	
	GameObject pauseHelpScreen;
	GameObject pauseHelpResume;
	
	/// <summary>
	/// Read here only; this class never sets it.
	/// </summary>
	public bool pause;
	
	void pauseUpdate(){
		
		if(pause)
		{
			// Time scale 0 freezes physics, scaled waits and deltaTime.
			Time.timeScale = 0;
		}
		if(!pause)
		{
			// During the countdown the time scale set in Start is kept.
			if(!animateStart)
				Time.timeScale = gameSpeed;
			if(pauseDelay>0)
			{
				unpaused =false;
				pauseDelay -=Time.deltaTime;
			}
			else
				unpaused =true;
			
			// Keeps the last non-zero frame time, so aTime advances even while paused.
			if(Time.deltaTime>0)
				tmpDeltaTime = Time.deltaTime;
		}	
		
		aTime +=tmpDeltaTime;
		
	
	}
	
	void endGame(){
		if(currentPudding!=null && finalPudding !=null)
		{
			// The level ends when the current pudding's parent is finalPudding. This runs every
			// frame, and loadScoreMenu's own guard stops repeats.
			if(currentPudding.transform.parent.gameObject == finalPudding.gameObject)
			{
				endOfGame=true;
				loadScoreMenu();
				
			}
		}
	}
	
	private void reverseGravity()
	{
		
		// Only for a monster player with gravity swapping on. The change is global and affects
		// every rigidbody.
		if(swappingGravity&&player!=null	&& playerScript.isMonster)
		{
			Vector3 mousePos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector3 mousePosition = new Vector3(0,mousePos.y,0);
		// Within 100 units past the current pudding, gravity of magnitude 25 pulls the player
		// toward the cursor's world y. At equal height it is left unchanged. Farther out, gravity
		// is forced downward.
		if(player.transform.position.x < currentPudding.transform.position.x+100)
			{
			if(player.transform.position.y > mousePosition.y)
				Physics.gravity = new Vector3(0, -25, 0);
			else if(player.transform.position.y < mousePosition.y)
				Physics.gravity = new Vector3(0, 25, 0);
			
			
			}
			
			
			else
			Physics.gravity = new Vector3 (0,-25,0);
		}
		
	}
	
	
	
	void camFollow()
	{
		// Requires a next pudding; without one the camera and HUD buttons stay where they are.
		if(player!=null&&currentPudding!=null&&nextPudding!=null&&!endOfGame)
		{
			Vector3 currentPuddingPosition = currentPudding.transform.position;
			Vector3 camPosition = mainCam.transform.position;
			Vector3 nextPuddingPosition = nextPudding.transform.position;
			Vector3 distance = nextPuddingPosition - currentPuddingPosition;
			// The framing target is halfway between the current and next puddings.
			Vector3 midPoint = currentPuddingPosition+(distance/2);
			
			// Buttons sit near the top-right, using the orthographic size as the offset. They are
			// spaced 8 units apart at x offsets +5, -3 and -11, at z -25.
			pauseButton.transform.position = new Vector3(camPosition.x+mainCam.orthographicSize+5,camPosition.y + mainCam.orthographicSize -5,guiLayer *-50);
			musicButton.transform.position =new Vector3(camPosition.x+mainCam.orthographicSize-3,camPosition.y + mainCam.orthographicSize -5,guiLayer *-50);
			sfxButton.transform.position =new Vector3(camPosition.x+mainCam.orthographicSize-11,camPosition.y + mainCam.orthographicSize -5,guiLayer *-50);
			if(!playerDead)
			{
				// Within 250 units past the current pudding, the camera frames the puddings;
				// beyond that it follows the player directly.
				if(player.transform.position.x < currentPudding.transform.position.x +250)
				{	
					if(!playerAirBorn)
					{
						// On the ground, the camera eases to the midpoint and to the base zoom.
						mainCam.transform.position = Vector3.Lerp(camPosition, new Vector3(midPoint.x,midPoint.y,-playingDistance), followSpeed*Time.deltaTime);
						mainCam.orthographicSize = Mathf.Lerp(mainCam.orthographicSize, camZoomValue, Time.deltaTime *3f);
					}
					else if(player.transform.position.y > -50)
						{
							// In the air above y -50, the view widens by jumpZoom and can
							// optionally turn toward the player.
							mainCam.orthographicSize = Mathf.Lerp(mainCam.orthographicSize, camZoomValue+jumpZoom, Time.deltaTime *3f);
							if(camRotate)
								mainCam.transform.rotation=Quaternion.Slerp(mainCam.transform.rotation, Quaternion.LookRotation(player.transform.position-camPosition), followSpeed*Time.deltaTime);
						}
						else
						{
							if(hudMenuButton.sfxOn)
							{
								playerSoundSource.audio.clip = scream;
								playerSoundSource.Play();
							}
							// Falling below y -50 while airborne counts as death, which stops
							// following and leads OnGUI to show the score screen.
							playerDead = true;
						}
				}
				else
					mainCam.transform.position = Vector3.Lerp(camPosition, new Vector3(player.transform.position.x,player.transform.position.y,-playingDistance), followSpeed*Time.deltaTime);
			}
		}
	}
	
	void continueBackGround()
	{
		if(!playerDead)
		{
			// The sky tracks the camera 20 units above it.
			Vector2 playerPosition = new Vector2(player.transform.position.x,player.transform.position.y);
			sky.transform.position = new Vector3(mainCam.transform.position.x, mainCam.transform.position.y +20,30);

			foreach(GameObject background in backGrounds)
			{
				// Tiles keep their x but follow the camera's y. Destroyed tiles remain in the list
				// as null, hence the check.
				if(background!=null)
		 			background.transform.position = new Vector3(background.transform.position.x, mainCam.transform.position.y -10,20);
			}


				// Spawns one tile ahead. For count 0 the threshold is 154.8 and the new tile goes
				// to 3 * 129.8 = 389.4, right after the last initial tile at 259.6.
				if(playerPosition.x > (backGroundCount +1)*(backGroundWidth	- bgOffset)+ 25)
			{
				GameObject bgObjectClone = null;
				
				if(backGroundCount%2==0)
				{
					bgObjectClone = Instantiate(Resources.Load("background1"),new Vector3((backGroundCount+3) * (backGroundWidth - bgOffset),mainCam.transform.position.y,20), Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
				}
				else
				{
					 bgObjectClone = Instantiate(Resources.Load("background2"),new Vector3((backGroundCount+3) * (backGroundWidth - bgOffset),mainCam.transform.position.y,20), Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
				}
				backGroundCount++;
				backGrounds.Add(bgObjectClone);
				
	
				// The list never shrinks, so index count - 7 lags behind. When count reaches 7 the
				// list holds 11 entries and index 0 (x -129.8) is destroyed.
				if(backGroundCount > 6)
				{
					Destroy(backGrounds[backGroundCount - 7]);
				}
				// Only on frames a tile spawns, children with the listed names more than 150 units
				// behind the player are destroyed.
				foreach(Transform thisTransform in GetComponentsInChildren<Transform>())
				{
					if(thisTransform.position.x <player.transform.position.x-150)
					{
						Debug.Log("hello");
						if(thisTransform.gameObject.name == "pudding" || thisTransform.gameObject.name == "gadget" ||  thisTransform.gameObject.name == "pudding(Clone)" || thisTransform.gameObject.name == "gadget(Clone)" || thisTransform.gameObject.name =="extraCoin" && thisTransform.gameObject.name !="playerSpawn")
							Destroy(thisTransform.gameObject);
	
					}
				}
			}
		}
	}
	
	void loadScoreMenu()
	{
		
		// Built once; endGame and OnGUI can call this every frame.
		if(!scoreMenuLoaded)
		{
			// The screen is at z -27.5 and its buttons and texts at -30, so they draw in front of
			// it.
			scoreMenu = Instantiate(Resources.Load("menu/scoreScreen"),new Vector3(mainCam.transform.position.x,mainCam.transform.position.y,guiLayer*-55 ),pauseObjectRotation) as GameObject;
			scoreMenu.name = "scoreMenu";
			scoreMenu.transform.parent = gameObject.transform;
			
			scoreReplay = Instantiate(Resources.Load("menu/scoreReplay"),new Vector3(mainCam.transform.position.x+10,mainCam.transform.position.y-15,guiLayer*-60 ),pauseObjectRotation) as GameObject;
			scoreReplay.name = "scoreReplay";
			scoreReplay.transform.parent = scoreMenu.transform;
			
			scoreMenuMenu = Instantiate(Resources.Load("menu/pauseMenu"),new Vector3(mainCam.transform.position.x-10,mainCam.transform.position.y-15,guiLayer*-60 ),pauseObjectRotation) as GameObject;
			scoreMenuMenu.name = "scoreMenuMenu";
			scoreMenuMenu.transform.parent = scoreMenu.transform;
			
			scoreText = Instantiate(Resources.Load("menu/scoreText"),new Vector3(mainCam.transform.position.x +3,mainCam.transform.position.y+19,guiLayer*-60 ),Quaternion.identity) as GameObject;
			scoreText.name = "scoreText";
			scoreText.transform.parent = scoreMenu.transform;
			
			TextMesh tmScoreText = scoreText.GetComponent<TextMesh>();
			// Three figures are shown: score, combo total, and a bonus of ten times the combo
			// total.
			tmScoreText.text = playerScript.scoreValue.ToString();
			tmScoreText.characterSize= 0.2f;
			
			scoreCombo = Instantiate(Resources.Load("menu/scoreText"),new Vector3(mainCam.transform.position.x +3,mainCam.transform.position.y+8,guiLayer*-60 ),Quaternion.identity) as GameObject;
			scoreCombo.name = "scoreCombo";
			scoreCombo.transform.parent = scoreMenu.transform;
			
			TextMesh tmScoreCombo = scoreCombo.GetComponent<TextMesh>();
			tmScoreCombo.text = playerScript.comboTotal.ToString();
			tmScoreCombo.characterSize= 0.2f;
			
			scoreComboBonus = Instantiate(Resources.Load("menu/scoreText"),new Vector3(mainCam.transform.position.x +3,mainCam.transform.position.y-3,guiLayer*-60 ),Quaternion.identity) as GameObject;
			scoreComboBonus.name = "scoreComboBonus";
			scoreComboBonus.transform.parent = scoreMenu.transform;
			TextMesh tmScoreComboBonus = scoreComboBonus.GetComponent<TextMesh>();
			tmScoreComboBonus.text = (playerScript.comboTotal*10).ToString();
			tmScoreComboBonus.characterSize= 0.2f;
			
			// Tokens are overwritten with the current token value.
			PlayerPrefs.SetInt("tokens", playerScript.tokenValue);
			
			// The high score is written when no key exists or when the run ties or beats the
			// stored value.
			if(!PlayerPrefs.HasKey("highScore"))
				PlayerPrefs.SetInt("highScore", playerScript.scoreValue);
			else{
				if(PlayerPrefs.GetInt("highScore") <=playerScript.scoreValue)
					PlayerPrefs.SetInt("highScore", playerScript.scoreValue);
			}
			
			// Flushes the preferences to storage.
			PlayerPrefs.Save();
			
			
			// When a "varPasser" object exists, the same token and high-score values are copied
			// into it.
			GameObject varPasserObj = GameObject.Find("varPasser");
			if(varPasserObj !=null)
			{
				variablePasser varPasserScript = varPasserObj.GetComponent<variablePasser>();
				
				varPasserScript.playerTokens = playerScript.tokenValue;
				if(varPasserScript.playerHighScore < playerScript.scoreValue)
				{
					varPasserScript.playerHighScore = playerScript.scoreValue;
				}
			}
			
			pauseButtonScript.scoreScreen = true;
			scoreMenuLoaded = true;
		}
	}
	
	void OnGUI()
	{
		if(!playerDead)
		{
			// OnGUI can run several times per frame; the menu objects are built and torn down here
			// according to pause.
			if(pause)
			{
				if(tmpSourceObject !=null)
				{
					tmpSourceObject.GetComponent<AudioSource>().Pause();
				}
				
				
				// Visible items are placed in front of the camera and tagged "pauseMenu". The rest
				// are parked 100 units to the right and tagged "other".
				if(!pauseScreenStart)
				{
					pauseMenu = Instantiate(Resources.Load("menu/pauseScreen"),new Vector3(mainCam.transform.position.x,mainCam.transform.position.y,guiLayer*-55 ),pauseObjectRotation) as GameObject;
					pauseMenu.name = "pauseMenu";
					pauseMenu.transform.parent = gameObject.transform;
					pauseMenu.tag = "pauseMenu";
					
					pauseMenuResume = Instantiate(Resources.Load("menu/resumeBig"),new Vector3(mainCam.transform.position.x,mainCam.transform.position.y+15,guiLayer*-60 ),pauseObjectRotation) as GameObject;
					pauseMenuResume.name = "pauseMenuResume";
					pauseMenuResume.transform.parent = pauseMenu.transform;
					pauseMenuResume.tag = "pauseMenu";
					
					pauseMenuMenu = Instantiate(Resources.Load("menu/pauseMenu"),new Vector3(mainCam.transform.position.x,mainCam.transform.position.y+2,guiLayer*-60 ),pauseObjectRotation) as GameObject;
					pauseMenuMenu.name = "pauseMenuMenu";
					pauseMenuMenu.transform.parent = pauseMenu.transform;
					pauseMenuMenu.tag = "pauseMenu";
					
					pauseReplay = Instantiate(Resources.Load("menu/pauseReplay"),new Vector3(mainCam.transform.position.x,mainCam.transform.position.y-8,guiLayer*-60 ),pauseObjectRotation) as GameObject;
					pauseReplay.name = "pauseReplay";
					pauseReplay.transform.parent = pauseMenu.transform;
					pauseReplay.tag = "pauseMenu";
					
					pauseHelp =Instantiate(Resources.Load("menu/pauseHelp"),new Vector3(mainCam.transform.position.x,mainCam.transform.position.y-18,guiLayer*-60 ),pauseObjectRotation) as GameObject;
					pauseHelp.name = "pauseHelp";
					pauseHelp.transform.parent = pauseMenu.transform;
					pauseHelp.tag = "pauseMenu";
					
					pauseRestart = Instantiate(Resources.Load("menu/pauseRestart"),new Vector3(mainCam.transform.position.x +100,mainCam.transform.position.y,guiLayer*-70 ),pauseObjectRotation) as GameObject;
					pauseRestart.name = "pauseRestart";
					pauseRestart.transform.parent = pauseMenu.transform;
					pauseRestart.tag = "other";

					
					
					pauseQuit = Instantiate(Resources.Load("menu/pauseQuit"),new Vector3(mainCam.transform.position.x +100,mainCam.transform.position.y,guiLayer*-70 ),pauseObjectRotation) as GameObject;
					pauseQuit.name = "pauseQuit";
					pauseQuit.transform.parent = pauseMenu.transform;
					pauseQuit.tag = "other";
					
					pauseHelpScreen = Instantiate(Resources.Load("menu/pauseHelpScreen"),new Vector3(mainCam.transform.position.x +100,mainCam.transform.position.y,guiLayer*-70 ),pauseObjectRotation) as GameObject;
					pauseHelpScreen.name = "pauseHelpScreen";
					pauseHelpScreen.transform.parent = pauseMenu.transform;
					pauseHelpScreen.tag = "other";
					
					pauseHelpResume = Instantiate(Resources.Load("menu/pauseHelpResume"),new Vector3(mainCam.transform.position.x+100,mainCam.transform.position.y,guiLayer*-70 ),pauseObjectRotation) as GameObject;
					pauseHelpResume.name ="pauseHelpResume";
					pauseHelpResume.transform.parent = pauseMenu.transform;
					pauseHelpResume.tag = "other";
					
					pauseYes = Instantiate(Resources.Load("menu/pauseYes"),new Vector3(mainCam.transform.position.x+100,mainCam.transform.position.y,guiLayer*-70 ),pauseObjectRotation) as GameObject;
					pauseYes.name = "pauseYes";
					pauseYes.transform.parent = pauseMenu.transform;
					pauseYes.tag = "other";
					
					pauseNo = Instantiate(Resources.Load("menu/pauseNo"),new Vector3(mainCam.transform.position.x+100,mainCam.transform.position.y,guiLayer*-70 ),pauseObjectRotation) as GameObject;
					pauseNo.name = "pauseNo";
					pauseNo.transform.parent = pauseMenu.transform;
					pauseNo.tag = "other";
					
					
					pauseScreenStart = true;
				}
			}
			else
			{
				// Resumes the countdown sound. Once the coroutine destroys the object, this is
				// skipped.
				if(tmpSourceObject !=null)
					if(!tmpSourceObject.GetComponent<AudioSource>().isPlaying)
					{
						tmpSourceObject.GetComponent<AudioSource>().Play();
					}
					
				 if(pauseMenu!=null)
				 {
				 	// The result includes pauseMenu itself, so the whole menu is destroyed.
				 	Transform[] pausedTransform =pauseMenu.GetComponentsInChildren<Transform>();
					foreach(	Transform thisTransform in pausedTransform)
						Destroy(thisTransform.gameObject);
				 	pauseScreenStart = false;
				 }	
			}
		}
		else
		{
			// After death, the score screen is shown instead of any pause handling.
			loadScoreMenu();
		}
	}
}
