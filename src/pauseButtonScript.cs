/*
 * Runs every pause-menu and score-menu button. Start finds each instance's role from its
 * GameObject name and records its start position and an off-screen end position 100 units right of
 * the camera. A click resumes play, loads a scene or slides screens. swapScreen pushes the main
 * pause menu right and brings the named confirmation or help screen to the camera, and swapToMenu
 * reverses that. Static flags record which sub-screen is open and decide what Yes, No and the
 * score buttons do.
 */
using UnityEngine;
using System.Collections;

public class pauseButtonScript : MonoBehaviour {

	Vector3 startScale;
	Vector3 growScale;
	public Vector3 startPosition;
	public Vector3 endPosition;
	inputManager input;
	
	AudioClip click;
	
	GameObject pauseMenuBackground;
	GameObject pauseRestartBackground;
	GameObject pauseQuitBackground;
	GameObject pauseHelpBackground;
	GameObject scoreMenuBackground;

	GameObject pauseResumeObject;
	GameObject pauseMenuObject;
	GameObject pauseReplayObject;
	GameObject pauseHelpObject;
	GameObject scoreReplayObject;
	GameObject scoreMenuObject;
	
	/// <summary>
	/// Static so that the instance showing Yes or No sees the flag set by the instance that opened
	/// the screen.
	/// </summary>
	public static bool restartScreen = false;
	public static bool quitScreen;
	public static bool helpScreen;
	public static bool scoreScreen;
	GameObject pauseNo;
	GameObject pauseYes;
	GameObject pauseResume;

	void Start ()
	{
		click = Resources.Load("sound/click") as AudioClip;
		
		startScale = gameObject.transform.localScale;
		growScale = startScale * 1.3f;
		startPosition = transform.position;
		// Captured once in Start, so it is relative to where the camera was then; swapToMenu sends
		// buttons here to hide them.
		endPosition = new Vector3(Camera.mainCamera.transform.position.x + 100, Camera.mainCamera.transform.position.y, -23);
		
		// Searches the parent and its descendants. The first object with each name wins, and later
		// duplicates are ignored.
		Transform[] pauseMenus = transform.parent.GetComponentsInChildren<Transform>();
		foreach (Transform m in pauseMenus){
			if (m.gameObject.name == "pauseRestart" && pauseRestartBackground == null){
				pauseRestartBackground = m.gameObject;
			}
			if (m.gameObject.name == "pauseQuit" && pauseQuitBackground == null){
				pauseQuitBackground = m.gameObject;
			}
			if (m.gameObject.name == "pauseHelpScreen" && pauseHelpBackground == null){
				pauseHelpBackground = m.gameObject;
			}
			if (m.gameObject.name == "scoreMenu" && scoreMenuBackground == null){
				scoreMenuBackground = m.gameObject;
			}
		}
		
		// Nothing assigns this field earlier, so every instance treats its own parent as the menu
		// background that the coroutines slide.
		if (pauseMenuBackground == null){
			pauseMenuBackground = transform.parent.gameObject;
		}
		// Each instance fills only the field that matches its own name and the others stay null,
		// so in OnMouseOver only the branch for that role can match.
		if (gameObject.name == "pauseMenuResume"){
			pauseResumeObject = gameObject;
		}
		if (gameObject.name == "pauseMenuMenu"){
			pauseMenuObject = gameObject;
		}
		if (gameObject.name == "pauseReplay"){
			pauseReplayObject = gameObject;
		}
		if (gameObject.name == "pauseHelp"){
			pauseHelpObject = gameObject;
		}
		if (gameObject.name == "pauseYes"){
			pauseYes = gameObject;
		}
		if (gameObject.name == "pauseNo"){
			pauseNo = gameObject;
		}
		if (gameObject.name == "pauseHelpResume"){
			pauseResume = gameObject;
		}
		if (gameObject.name == "scoreReplay"){
			scoreReplayObject = gameObject;
		}
		if (gameObject.name == "scoreMenuMenu"){
			scoreMenuObject = gameObject;
		}

		// Needs inputManager on the grandparent; Update, OnMouseOver and both coroutines use it.
		input = (inputManager)transform.parent.transform.parent.GetComponent("inputManager");
	}
	
	void Update ()
	{
		// Rocks the button about z by sin(aTime*5)/2 degrees per frame, which is always between
		// -0.5 and 0.5.
		transform.Rotate(Vector3.forward, Mathf.Sin(input.aTime*5)/2,Space.World);
		
		if (Input.GetMouseButtonUp(0)){
			hudMenuButton.buttonPressed = false;
		}
	}

	void OnMouseOver ()
	{
		// Eases toward 1.3 times the start scale. With tmpDeltaTime 0.02 the factor is 0.14,
		// closing 14% of the gap each frame; OnMouseExit snaps the scale back.
		transform.localScale = Vector3.Lerp(transform.localScale, growScale, input.tmpDeltaTime * 7);
		
		// GetMouseButtonDown is true only on the frame of the press, so this method acts once per
		// click without checking buttonPressed.
		if (Input.GetMouseButtonDown(0)){
			
			if (gameObject == pauseResumeObject){
				Time.timeScale = input.gameSpeed;
				input.pause = false;
				input.pauseDelay = 1f;
			}
			
			if (gameObject == pauseReplayObject){
				restartScreen = true;
				StartCoroutine(swapScreen(1.5f, "pauseRestart"));
			}
			
			if (gameObject == pauseMenuObject){
				quitScreen = true;
				StartCoroutine(swapScreen(1.5f, "pauseQuit"));
			}
			
			if (gameObject == pauseHelpObject){
				helpScreen = true;
				StartCoroutine(swapScreen(1.5f, "pauseHelpScreen"));
			}
			
			if (gameObject == pauseNo){
				StartCoroutine(swapToMenu(1.5f));
				if (restartScreen){
					restartScreen = false;
				}
				if (quitScreen){
					quitScreen = false;
				}
			}
			
			// Yes loads "game" when the restart screen is open and "mainMenu" when the quit screen
			// is; on the help screen it does nothing.
			if (gameObject == pauseYes){
				if (restartScreen){
					Application.LoadLevel("game");
					restartScreen = false;
				}
				if (quitScreen){
					Application.LoadLevel("mainMenu");
					quitScreen = false;
				}
			}
			
			if (gameObject == pauseResume){
				StartCoroutine(swapToMenu(1.5f));
				if (helpScreen){
					helpScreen = false;
				}
			}
			
			// The score buttons act only while scoreScreen is set.
			if (gameObject == scoreReplayObject && scoreScreen){
				Application.LoadLevel("game");
				scoreScreen = false;
			}
			
			if (gameObject == scoreMenuObject && scoreScreen){
				Application.LoadLevel("mainMenu");
				scoreScreen = false;
			}
			
			if (hudMenuButton.sfxOn){
				input.playerSoundSource.audio.clip = click;
				input.playerSoundSource.Play();
			}
			
			hudMenuButton.buttonPressed = true;
		}
	}
	
	void OnMouseExit ()
	{
		transform.localScale = startScale;
	}
	
	/// <summary>
	/// i adds tmpDeltaTime*rate each frame, and rate starts at speed/2 and grows 1% per frame. With
	/// speed 1.5 and tmpDeltaTime 0.02, i begins at 0.015 per frame and reaches 1 after about 51
	/// frames. Each Lerp starts from the current position, so motion eases out, and the last pass
	/// (i at or above 1) lands exactly on the target.
	/// </summary>
	IEnumerator swapScreen (float speed, string screentype)
	{
		float i = 0;
		float rate = speed/2;
		while (i < 1) {
			i += input.tmpDeltaTime * rate;
			rate = rate*1.01f;
			
			// Reread every frame. Objects tagged pauseMenu head to their endPosition and the
			// background to camera x+100, while the screen named screentype comes to the camera at
			// z -22.
			Transform[] buttons = transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform b in buttons ){
				if (b.gameObject.tag == "pauseMenu"){
					if (b.gameObject == pauseMenuBackground){
						Vector3 endPos = new Vector3(Camera.mainCamera.transform.position.x + 100, Camera.mainCamera.transform.position.y, -23);
						b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
					} else {
						Vector3 endPos = b.gameObject.GetComponent<pauseButtonScript>().endPosition;
						b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
					}	
				}
				
				if (b.gameObject.name == screentype){
					Vector3 startPos = new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, -22);
					b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
				}
				
				// Yes and No are placed only for the restart and quit screens, and pauseHelpResume
				// only when neither of those is open.
				if (b.gameObject.name == "pauseYes" && helpScreen == false){
					Vector3 startPos = new Vector3(Camera.mainCamera.transform.position.x - 10, Camera.mainCamera.transform.position.y - 5, -23);
					b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
				}
				
				if (b.gameObject.name == "pauseNo" && helpScreen == false){
					Vector3 startPos = new Vector3(Camera.mainCamera.transform.position.x + 10, Camera.mainCamera.transform.position.y - 5, -23);
					b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
				}
				
				if (b.gameObject.name == "pauseHelpResume" && !restartScreen && !quitScreen){
					Vector3 startPos = new Vector3(Camera.mainCamera.transform.position.x + 17, Camera.mainCamera.transform.position.y - 10, -23);
					b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
				}
			}
			yield return null;
		}
		
	}
	
	/// <summary>
	/// Same timing as swapScreen, but it searches from the grandparent so it also reaches the
	/// sub-screens beside the menu. pauseMenu-tagged items return to their startPosition and the
	/// background to the camera.
	/// </summary>
	IEnumerator swapToMenu (float speed)
	{
		float i = 0;
		float rate = speed/2;
		while (i < 1) {
			i += input.tmpDeltaTime * rate;
			rate = rate*1.01f;
			
			Transform[] buttons = transform.parent.transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform b in buttons ){
				if (b.gameObject.tag == "pauseMenu"){
					if (b.gameObject == pauseMenuBackground){
						Vector3 startPos = new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y, -22);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					} else {
						Vector3 startPos = b.gameObject.GetComponent<pauseButtonScript>().startPosition;
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}	
				}
				
				// Known sub-screen backgrounds are pushed to camera x+100. Any other
				// "other"-tagged object must carry pauseButtonScript, or the GetComponent result
				// is null.
				if (b.gameObject.tag == "other"){
					if (b.gameObject == pauseRestartBackground){
						Vector3 endPos = new Vector3(Camera.mainCamera.transform.position.x + 100, Camera.mainCamera.transform.position.y, -23);
						b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
					} else if (b.gameObject == pauseQuitBackground){
						Vector3 endPos = new Vector3(Camera.mainCamera.transform.position.x + 100, Camera.mainCamera.transform.position.y, -23);
						b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
					} else if (b.gameObject == pauseHelpBackground){
						Vector3 endPos = new Vector3(Camera.mainCamera.transform.position.x + 100, Camera.mainCamera.transform.position.y, -23);
						b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
					} else {
						Vector3 endPos = b.gameObject.GetComponent<pauseButtonScript>().endPosition;
						b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
					}	
				}
			}
			yield return null;
		}
		
	}
}
