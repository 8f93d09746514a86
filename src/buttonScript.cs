/*
 * Drives a 2D main menu in which one shared script sits on many buttons and panels and chooses its
 * behaviour from the object's name. Each instance records its resting scale and position on start,
 * wobbles continuously and grows while hovered. On a left click it dispatches by name: it loads
 * the game, slides screens in and out, pages a monster carousel, buys or chooses monsters, or
 * toggles sound flags. The sliding is done by coroutines that walk every transform under the
 * clicked object's parent each frame and ease chosen ones toward fixed targets. Static fields hold
 * the carousel index and unlock flags so every instance sees the same state, while tokens, costs,
 * unlocked and picked monsters live on varPasser's variablePasser component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class buttonScript: MonoBehaviour
{
	/// <summary>
	/// Scale at start-up, restored on mouse exit; growScale is 1.3 times it and is the hover
	/// target.
	/// </summary>
	private Vector3 startScale;
	private Vector3 growScale;
	/// <summary>
	/// This instance's resting place, read by swapToMenu from each menu object's own component, so
	/// it must be captured in Start before anything moves.
	/// </summary>
	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 resumeButtonPosition;
	public Vector3 newScreenPosition;
	public Vector3 nextButtonPosition;
	public Vector3 previousButtonPosition;
	public Vector3[] costDigitPosition = new Vector3[3];
	public Vector3 unlockButtonPosition;
	public Vector3 logoPosition;
	public Vector3 actionScreenPosition;
	public Vector3 chooseMonsterPosition;
	private GameObject creditsScreenObject;
	private GameObject highScoreScreenObject;
	private GameObject helpScreenObject;
	private GameObject resumeButton;
	private GameObject unlockMonsterObject;
	private GameObject chooseMonster;
	private GameObject unlockCollectObject;
	private float time;
	private AudioSource audioSource;
	private AudioClip clickSound;
	private List<Texture2D> monsterTex;
	private List<Texture2D> infoTex;
	/// <summary>
	/// Shared by every instance: unlockScreenActive marks the unlock screen as open and
	/// unlockActionActive marks the buy-confirmation panel as open; both gate clicks below and are
	/// cleared by resume.
	/// </summary>
	public static bool unlockScreenActive;
	public static bool unlockActionActive;
	/// <summary>
	/// Index of the monster shown in the carousel, shared by all instances and used for the cost,
	/// unlock and pick lookups in varPasser's arrays; it runs from 0 to monsterTex.Count - 1.
	/// </summary>
	public static int monsterNumber = 0;
	public GameObject variablePasserObject;

	// Use this for initialization
	void Start()
	{
		// Every instance resets the shared carousel index to 0, so the carousel opens on the first
		// monster after the scene loads.
		time = 0f;
		monsterNumber = 0;
		monsterTex = new List<Texture2D>();
		infoTex = new List<Texture2D>();
		audioSource = gameObject.AddComponent<AudioSource>();
		clickSound = Resources.Load("sound/click") as AudioClip;
		// Monster and info textures are loaded in matching order, so index n of monsterTex pairs
		// with index n of infoTex when swapMonster swaps them.
		monsterTex.Add(Resources.Load("textures/monster0") as Texture2D);
		monsterTex.Add(Resources.Load("textures/monster1") as Texture2D);
		monsterTex.Add(Resources.Load("textures/monster2") as Texture2D);
		monsterTex.Add(Resources.Load("textures/monster3") as Texture2D);
		monsterTex.Add(Resources.Load("textures/monster4") as Texture2D);
		infoTex.Add(Resources.Load("menu/monster1info") as Texture2D);
		infoTex.Add(Resources.Load("menu/monster2info") as Texture2D);
		infoTex.Add(Resources.Load("menu/monster3info") as Texture2D);
		infoTex.Add(Resources.Load("menu/monster4info") as Texture2D);
		infoTex.Add(Resources.Load("menu/monster5info") as Texture2D);
		startScale = transform.localScale;
		// A button with scale (1, 1, 1) grows toward (1.3, 1.3, 1.3) while hovered.
		growScale = startScale * 1.3f;
		startPosition = transform.position;
		// Off-screen target to the right for anything being hidden; most other targets keep this
		// object's z so depth order survives the slide.
		endPosition = new Vector3(10, 0, 0);
		resumeButtonPosition = new Vector3(3, -3, startPosition.z);
		chooseMonsterPosition = new Vector3(-4, -3, startPosition.z);
		newScreenPosition = new Vector3(2, 0, startPosition.z);
		nextButtonPosition = new Vector3(5, 0, startPosition.z);
		previousButtonPosition = new Vector3(-5, 0, startPosition.z);
		unlockButtonPosition = new Vector3(1, -2.5f, 1);
		actionScreenPosition = new Vector3(0, 0, -2);
		logoPosition = new Vector3(-2.5f, 2, -1);
		// Only objects with these exact names get special set-up; most of them just keep a
		// reference to themselves.
		if (gameObject.name == "creditsScreen") {
			creditsScreenObject = gameObject;
		}
		if (gameObject.name == "highScoreScreen") {
			highScoreScreenObject = gameObject;
		}
		if (gameObject.name == "helpScreen") {
			helpScreenObject = gameObject;
		}
		if (gameObject.name == "resumeButton") {
			resumeButton = gameObject;
		}
		if (gameObject.name == "unlockMonster") {
			MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
			// The carousel starts on monster 0, so its image is set to match.
			mr.renderer.material.SetTexture("_MainTex", monsterTex[0]);
		}
		if (gameObject.name == "unlockCollectCost") {
			unlockCollectObject = gameObject;
		}
		if (gameObject.name == "chooseButton") {
			chooseMonster = gameObject;
		}
		// The pick marker on the carousel's first monster is hidden when varPasser records another
		// monster as picked.
		if (gameObject.name == "pick" && monsterNumber == 0) {
			variablePasserObject = GameObject.Find("varPasser");
			if (variablePasserObject != null) {
				variablePasser vp = variablePasserObject.GetComponent<variablePasser>();
				if (vp.monsterPicked != 0) {
					gameObject.GetComponent<MeshRenderer>().renderer.enabled = false;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		time += Time.deltaTime;
		// The per-frame angle is sin(time*5)/2 scaled by deltaTime*60, so at 60 fps it peaks at
		// 0.5 degrees a frame and reverses direction about every 0.63 seconds.
		transform.Rotate(Vector3.forward, (Mathf.Sin(time * 5f) / 2f) * (Time.deltaTime * 60f), Space.World);
	}

	void OnMouseOver()
	{
		// Hovering eases scale toward growScale by 7 times deltaTime each frame; the unlock
		// backdrop keeps its size.
		if (gameObject.name != "unlockScreen") {
			transform.localScale = Vector3.Lerp(transform.localScale, growScale, Time.deltaTime * 7f);
		}
		// Clicks act only while hudMenuButton.buttonPressed is false; each matching name below
		// runs its action, and every click then plays the click sound if effects are on.
		if (Input.GetMouseButtonDown(0) && !hudMenuButton.buttonPressed) {
			if (gameObject.name == "playButton") {
				Application.LoadLevel("game");
			}
			if (gameObject.name == "creditsButton") {
				StartCoroutine(swapScreen(1.5f, "creditsScreen"));
				Camera.main.GetComponent<mainMenu>().resetValue++;
			}
			if (gameObject.name == "scoreButton") {
				StartCoroutine(swapScreen(1.5f, "highScoreScreen"));
			}
			if (gameObject.name == "resumeButton") {
				// Leaving through resume clears both unlock flags, so the unlock screen and buy
				// panel can be opened again next time.
				if (unlockScreenActive) {
					unlockScreenActive = false;
					unlockActionActive = false;
				}
				StartCoroutine(swapToMenu(1.5f));
			}
			if (gameObject.name == "howButton") {
				StartCoroutine(swapScreen(1.5f, "helpScreen"));
			}
			// The flag stops a second click from restarting the slide while the unlock screen is
			// already up; swapScreen also sets it on every frame.
			if (gameObject.name == "unlockButtonMain" && !unlockScreenActive) {
				StartCoroutine(swapScreen(1.5f, "unlockScreen"));
				unlockScreenActive = true;
			}
			if (gameObject.name == "unlockButton") {
				variablePasserObject = GameObject.Find("varPasser");
				variablePasser vp = variablePasserObject.GetComponent<variablePasser>();
				// The buy panel opens only for a locked monster, and only if it is not already
				// open.
				if (!vp.monsterUnlocked[monsterNumber] && !unlockActionActive) {
					StartCoroutine (swapScreen (1.5f, "unlockAction"));
					unlockActionActive = true;
				}
			}
			if (gameObject.name == "unlockYes") {
				variablePasserObject = GameObject.Find("varPasser");
				variablePasser vp = variablePasserObject.GetComponent<variablePasser>();
				// A purchase goes through only when tokens cover the cost; for example, 120 tokens
				// and a cost of 100 leave 20, which is saved along with the monster's unlocked
				// flag. Without enough tokens nothing changes and the panel stays open.
				if (vp.playerTokens >= vp.monsterCost[monsterNumber]) {
					vp.playerTokens -= vp.monsterCost[monsterNumber];
					unlockMonsterObject = GameObject.Find("unlockMonster");
					if (unlockMonsterObject != null) {
						MeshRenderer[] monsterChildRenderer = unlockMonsterObject.GetComponentsInChildren<MeshRenderer>();
						foreach (MeshRenderer mr in monsterChildRenderer) {
							if (mr.gameObject.name == "confirm") {
								mr.renderer.enabled = true;
							}
						}
					}
					vp.monsterUnlocked[monsterNumber] = true;
					PlayerPrefs.SetInt("tokens",vp.playerTokens);
					PlayerPrefs.SetString("monster"+monsterNumber,"true");
					PlayerPrefs.Save();
					// Sliding back to the unlock screen also re-places its parts and refreshes the
					// tick and cost digits.
					StartCoroutine(swapScreen(1.5f, "unlockScreen"));
					unlockActionActive = false;
				}
			}
			if (gameObject.name == "unlockNo") {
				unlockActionActive = false;
				StartCoroutine(swapScreen(1.5f, "unlockScreen"));
			}
			if (gameObject.name == "chooseButton") {
				variablePasserObject = GameObject.Find("varPasser");
				variablePasser vp = variablePasserObject.GetComponent<variablePasser>();
				// Only an unlocked monster can be chosen; its pick marker is shown and its index
				// is stored as varPasser's picked monster.
				if (vp.monsterUnlocked[monsterNumber]) {
					unlockMonsterObject = GameObject.Find("unlockMonster");
					if (unlockMonsterObject != null) {
						MeshRenderer[] monsterChildRenderer = unlockMonsterObject.GetComponentsInChildren<MeshRenderer>();
						foreach (MeshRenderer mr in monsterChildRenderer) {
							if (mr.gameObject.name == "pick") {
								mr.renderer.enabled = true;
								vp.monsterPicked = monsterNumber;
							}
						}
					}
				}
			}
			if (gameObject.name == "next" && !unlockActionActive) {
				// With five textures, next wraps from index 4 to 0 and previous wraps from 0 to 4;
				// paging is blocked while the buy panel is open.
				if (monsterNumber < monsterTex.Count - 1) {
					monsterNumber++;
				} else {
					monsterNumber = 0;
				}
				StartCoroutine(swapMonster(1.5f, monsterNumber));
			}
			if (gameObject.name == "previous" && !unlockActionActive) {
				if (monsterNumber > 0) {
					monsterNumber--;
				} else {
					monsterNumber = monsterTex.Count - 1;
				}
				StartCoroutine(swapMonster(1.5f, monsterNumber));
			}
			if (gameObject.name == "sfxButton") {
				// Turning effects off shows the sfxOff child and turning them on hides it; the
				// music toggle below does the same with musicOff.
				if (hudMenuButton.sfxOn) {
					Transform[] children = gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform child in children) {
						if (child.gameObject.name == "sfxOff") {
							child.gameObject.renderer.enabled = true;
						}	
					}
					hudMenuButton.sfxOn = false;
				} else if (!hudMenuButton.sfxOn) {
					Transform[] children = gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform child in children) {
						if (child.gameObject.name == "sfxOff") {
							child.gameObject.renderer.enabled = false;
						}	
					}
					hudMenuButton.sfxOn = true;
				}	
			}
			if (gameObject.name == "musicButton") {
				if (hudMenuButton.musicOn) {
					Transform[] children = gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform child in children) {
						if (child.gameObject.name == "musicOff") {
							child.gameObject.renderer.enabled = true;
						}	
					}
					hudMenuButton.musicOn = false;
				} else if (!hudMenuButton.musicOn) {
					Transform[] children = gameObject.GetComponentsInChildren<Transform>();
					foreach (Transform child in children) {
						if (child.gameObject.name == "musicOff") {
							child.gameObject.renderer.enabled = false;
						}	
					}
					hudMenuButton.musicOn = true;
				}	
			}
			// This is checked after the toggles, so turning effects on plays this click and
			// turning them off does not.
			if (hudMenuButton.sfxOn) {
				audioSource.audio.clip = clickSound;
				audioSource.Play();
			}
		}
	}
	
	void OnMouseExit()
	{
		// Scale snaps straight back rather than easing.
		transform.localScale = startScale;
	}
	/// <summary>
	/// Each frame i grows by deltaTime times a rate that starts at speed/2 and rises 1% per frame,
	/// and every chosen object is lerped from its current spot by i, so motion eases and speeds up.
	/// With speed 1.5 the rate starts at 0.75, about 0.0125 per frame at 60 fps. On the last pass i
	/// is at or above 1, which Vector3.Lerp clamps, so each target is reached exactly.
	/// </summary>
	IEnumerator swapScreen(float speed, string screentype)
	{
		float i = 0f;
		float rate = speed/2f;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			rate*=1.01f;
			// The parent's children are re-read every frame and the list includes the parent
			// itself, so every sibling of the clicked object is a candidate.
			Transform[] buttons = transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform b in buttons) {
				// Every menu-tagged item except the logo heads off to endPosition; the logo moves
				// only when the unlock screen sends it away.
				if (b.gameObject.tag == "menu" && b.gameObject.name != "logo") {
					b.transform.position = Vector3.Lerp(b.transform.position, endPosition, i);
				}
				if (b.gameObject.name == screentype && screentype != "unlockAction" && screentype != "creditsScreen") {
					// A generic screen settles at newScreenPosition shifted one unit right, which
					// is (3, 0, z).
					Vector3 startPos = newScreenPosition + new Vector3(1f,0f,0f);
					b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
				}
				// Credits use two panels at x 3, one at y 2.5 and one at y -0.5.
				if (screentype == "creditsScreen") {
					if (b.gameObject.name == "creditsScreen2") {
						Vector3 startPos = new Vector3(3f,-0.5f,0);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}
					if (b.gameObject.name == "creditsScreen") {
						Vector3 startPos = new Vector3(3f,2.5f,0);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}
				}
				// The buy panel slides to z -2, in front of the unlock screen, with yes and no
				// placed beneath it; the three bottom buttons are set at once rather than eased.
				if (screentype == "unlockAction") {
					if (b.gameObject.name == screentype) {
						b.transform.position = Vector3.Lerp(b.transform.position, actionScreenPosition, i);
						Transform[] actionChildren = b.gameObject.GetComponentsInChildren<Transform>();
						foreach (Transform t in actionChildren) {
							if (t.gameObject.name == "unlockYes") {
								t.localPosition = new Vector3(-0.2f,-0.2f,0.1f);
							}
							if (t.gameObject.name == "unlockNo") {
								t.localPosition = new Vector3(0.2f,-0.2f,0.1f);
							}
						}
					}
					if (b.gameObject.name == "unlockButton") {
						b.transform.position = new Vector3(3,resumeButtonPosition.y,resumeButtonPosition.z);
					}
					if (b.gameObject.name == "chooseButton") {
						b.transform.position = new Vector3(0,resumeButtonPosition.y,resumeButtonPosition.z);
					}
					if (b.gameObject.name == "resumeButton") {
						b.transform.position = new Vector3(-3,resumeButtonPosition.y,resumeButtonPosition.z);
					}
				}
				// Lays out the carousel: the arrows go to x of plus or minus 5 taken from their
				// own components, the monster to the origin and the info image to y 3. The cost,
				// token, tick and pick parts get fixed local offsets, and the buy panel is sent
				// away.
				if (screentype == "unlockScreen") {
					unlockScreenActive = true;
					if (b.gameObject.name == "next") {
						Vector3 startPos = b.gameObject.GetComponent<buttonScript>().nextButtonPosition;
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}
					if (b.gameObject.name == "previous") {
						Vector3 startPos = b.gameObject.GetComponent<buttonScript>().previousButtonPosition;
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}
					if (b.gameObject.name == "logo") {
						b.transform.position = Vector3.Lerp(b.transform.position, endPosition, i);
					}
					if (b.gameObject.name == "resumeButton") {
						Vector3 startPos = new Vector3(-3,resumeButtonPosition.y,resumeButtonPosition.z);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);

					}
					if (b.gameObject.name == "unlockMonster") {
						unlockMonsterObject = b.gameObject;
						b.transform.position = Vector3.Lerp(b.transform.position, Vector3.zero, i);

					}
					if (b.gameObject.name == "confirm") {
						variablePasserObject = GameObject.Find("varPasser");
						variablePasser varPass = variablePasserObject.GetComponent<variablePasser>();
						b.gameObject.transform.localPosition = new Vector3(-0.4f,-0.4f,0.1f);
						// The tick shows whether the monster on show is unlocked.
						if (varPass.monsterUnlocked[monsterNumber]) {
							b.gameObject.GetComponent<MeshRenderer>().renderer.enabled = true;
						} else {
							b.gameObject.GetComponent<MeshRenderer>().renderer.enabled = false;
						}
					}
					if (b.gameObject.name == "pick") {
						b.gameObject.transform.localPosition = new Vector3(0.4f,-0.4f,0.1f);
					}
					// The backdrop also matched the generic screen rule above, but this later lerp
					// uses i*3, so it reaches (0, 0, 1) once i passes one third and wins on the
					// final pass.
					if (b.gameObject.name == "unlockScreen") {
						Vector3 startPos = new Vector3(0,0,1);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i*3);
					}
					if (b.gameObject.name == "unlockInfo") {
						Vector3 startPos = new Vector3(0,3,1);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}
					if (b.gameObject.name == "unlockCollect") {
						b.gameObject.transform.localPosition = new Vector3(0.25f,0.4f,0.1f);
						variablePasserObject = GameObject.Find("varPasser");
						if (variablePasserObject != null) {
							variablePasser vp = variablePasserObject.GetComponent<variablePasser>();
							// Cost digits are redrawn for the monster on show.
							drawNumber(vp.monsterCost[monsterNumber]);
						}
					}
					if (b.gameObject.name == "unlockTokens") {
						b.gameObject.transform.localPosition = new Vector3(0.25f,0.2f,0.1f);
						
					}
					if (b.gameObject.name == "unlockButton") {
						Vector3 startPos = new Vector3(3,resumeButtonPosition.y,resumeButtonPosition.z);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
						

					}
					if (b.gameObject.name == "chooseButton") {
						Vector3 startPos = new Vector3(0,resumeButtonPosition.y,resumeButtonPosition.z);
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
						
						
					}
					if (b.gameObject.name == "unlockAction") {
						b.transform.position = Vector3.Lerp(b.transform.position, endPosition, i);
					}
				} else if (b.gameObject.name == "resumeButton" && screentype != "unlockAction") {
					Vector3 startPos = b.gameObject.GetComponent<buttonScript>().resumeButtonPosition;
					b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
				}
			}
			yield return null;
		}
	}
	/// <summary>
	/// Pages the carousel in two eased phases with the same accelerating rate as swapScreen. The
	/// monster slides out to its endPosition, then its texture, info image, tick, pick marker and
	/// cost digits switch to monster number, and it slides back to the origin. It expects
	/// unlockMonster and unlockInfo among the parent's children, because their references are
	/// captured in the first phase.
	/// </summary>
	IEnumerator swapMonster(float speed, int number)
	{
		GameObject tmpMonsterObject = null;
		GameObject tmpMonsterInfo = null;
		float i = 0f;
		float outRate = speed/2f;
		while(i < 1.0f) {
			i+= Time.deltaTime * outRate;
			outRate*=1.01f;
			Transform[] buttons = transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform b in buttons) {
				if (b.gameObject.name == "unlockMonster") {
					if (tmpMonsterObject == null) {
						tmpMonsterObject = b.gameObject;
					}
					Vector3 endPos = b.gameObject.GetComponent<buttonScript>().endPosition;
					b.transform.position = Vector3.Lerp(b.transform.position, endPos, i);
				}
				if (b.gameObject.name == "unlockInfo" && tmpMonsterInfo == null) {
					tmpMonsterInfo = b.gameObject;
				}
			}

			yield return null;
		}


		MeshRenderer tmpMonsterInfoRenderer = tmpMonsterInfo.GetComponent<MeshRenderer>();						
		MeshRenderer tmpMonsterRenderer = tmpMonsterObject.GetComponent<MeshRenderer>();						
		MeshRenderer[] tmpMonsterChildRenderer = tmpMonsterObject.GetComponentsInChildren<MeshRenderer>();	
		variablePasserObject = GameObject.Find("varPasser");
		if (variablePasserObject != null) {
			variablePasser vp = variablePasserObject.GetComponent<variablePasser>();
			// Cost is redrawn while the monster is off-screen.
			drawNumber(vp.monsterCost[monsterNumber]);
		}

		foreach (MeshRenderer mr in tmpMonsterChildRenderer) {
			if (mr.gameObject.name == "confirm") {
				variablePasserObject = GameObject.Find("varPasser");
				variablePasser varPass = variablePasserObject.GetComponent<variablePasser>();
				if (varPass.monsterUnlocked[number]) {
					mr.renderer.enabled = true;
				} else {
					mr.renderer.enabled = false;
				}
			}
			if (mr.gameObject.name == "pick") {
				variablePasserObject = GameObject.Find("varPasser");
				variablePasser varPass = variablePasserObject.GetComponent<variablePasser>();
				// The pick marker shows only on the monster that varPasser records as picked.
				if (number == varPass.monsterPicked) {
					mr.renderer.enabled = true;
				} else {
					mr.renderer.enabled = false;
				}
			}
		}	
		
		tmpMonsterRenderer.renderer.material.SetTexture("_MainTex",monsterTex[number]);
		tmpMonsterInfoRenderer.renderer.material.SetTexture("_MainTex",infoTex[number]);
		
		float j = 0f;
		float backRate = speed/2f;
		while(j < 1.0f) {
			j+= Time.deltaTime * backRate;
			backRate*=1.01f;
			Transform[] buttons = transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform b in buttons) {
				if (b.gameObject.name == "unlockMonster") {
					b.transform.position = Vector3.Lerp(b.transform.position, Vector3.zero, j);
				}
			}
			yield return null;

		}
	}
	/// <summary>
	/// Returns to the main menu with the same easing. Menu-tagged items go back to the
	/// startPosition each recorded in Start, the logo goes to (-2.5, 2, -1), and every object
	/// tagged other is sent to endPosition.
	/// </summary>
	IEnumerator swapToMenu(float speed)
	{
		float i = 0f;
		float rate = speed/2f;
		while (i < 1.0f) {
			i += Time.deltaTime * rate;
			rate*=1.01f;
			Transform[] buttons = transform.parent.GetComponentsInChildren<Transform>();
			foreach (Transform b in buttons) {
				if (b.gameObject.tag == "menu") {
					if (b.gameObject.name == "logo") {
						b.transform.position = Vector3.Lerp(b.transform.position, logoPosition, i);
					} else {
						Vector3 startPos = b.gameObject.GetComponent<buttonScript>().startPosition;
						b.transform.position = Vector3.Lerp(b.transform.position, startPos, i);
					}
					
				}
				if (b.gameObject.tag == "other") {
					if (b.gameObject.name == "unlockAction") {
						b.transform.position = Vector3.Lerp(b.transform.position, endPosition, i);					
					} else {
						b.transform.position = Vector3.Lerp(b.transform.position, endPosition, i);
					}
					
				}
				
			}
			yield return null;
		}
	}
	/// <summary>
	/// Shows a cost using mainMenu's unlockCost digit slots and fontTex digit textures. Each pass
	/// sets slot q to the texture of the q-th decimal digit and shows slots 0 to q, hiding the rest
	/// of the three. For 45, pass 0 puts fontTex[4] in slot 0 and pass 1 puts fontTex[5] in slot 1,
	/// leaving slot 2 hidden. The value is expected to be non-negative with at most three digits,
	/// since each digit needs a slot.
	/// </summary>
	void drawNumber(int number) {
		int q = 0;
		List<string> digits = new List<string>();
		int length = number.ToString().Length;
		for (q = 0; q < length; q++) {
				// A placeholder is added, then replaced by the digit character at position q.
				digits.Add ("0");
				digits [q] = number.ToString ().Substring (q, 1);
				int digit = int.Parse (digits [q]);
			Camera.main.GetComponent<mainMenu>().unlockCost[q].GetComponent<MeshRenderer> ().renderer.material.mainTexture = Camera.main.GetComponent<mainMenu> ().fontTex [digit];
				int v = 0;
				for (v = 0; v < 3; v++) {
					if (v > q) {
					Camera.main.GetComponent<mainMenu>().unlockCost [v].GetComponent<MeshRenderer> ().renderer.enabled = false;
					} else {
					Camera.main.GetComponent<mainMenu>().unlockCost [v].GetComponent<MeshRenderer> ().renderer.enabled = true;
					}	
				}
		}
		digits.Clear ();
	}
}
