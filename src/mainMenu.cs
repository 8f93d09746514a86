/*
 * Builds the 3D main menu once at scene start and draws a token counter on every GUI pass. Start
 * loads saved tokens, high score and monster unlock flags from PlayerPrefs into a variablePasser
 * object that survives scene loads. It then spawns the menu buttons at the camera position and the
 * secondary screens (credits, score, help, unlock flow) ten units to its right, mostly under one
 * container. Update sways the logo. OnGUI draws the token count with digit textures loaded at the
 * end of Start, looks up the passer by name when the reference is missing, and wipes saved
 * progress once resetValue exceeds 10.
 */
using UnityEngine;
using System.Collections.Generic;
public class mainMenu : MonoBehaviour {
    
	void Start () {
      
        // Doubles the game's time speed, which also scales Time.deltaTime, the value that drives
        // the logo sway in Update.
        Time.timeScale = 2.0f;
		// Seeds the sway phase; Update then adds deltaTime to it every frame.
		time = Time.time;
		
		
		//Button container
		buttons = new GameObject();
		// Buttons and most screens below become children of this object.
		buttons.name = "buttonParent";
        // createOnce is a static flag on variablePasser; while it is set, a new passer is built
        // and filled from saved data.
        if (variablePasser.createOnce)
        {
			
            //createVarPasser
            variablePasserObject = new GameObject();
            varPass = variablePasserObject.AddComponent<variablePasser>();
            // The name matters, because the lookup below and the one in OnGUI both locate the
            // passer with GameObject.Find("varPasser").
            variablePasserObject.name = "varPasser";
			
			
			
			//Check whether keys exist, if yes, load game details.
            if (PlayerPrefs.HasKey("tokens"))
            {				
                varPass.playerTokens = PlayerPrefs.GetInt("tokens");
            }
            if (PlayerPrefs.HasKey("highScore"))
            {				
                varPass.playerHighScore = PlayerPrefs.GetInt("highScore");
            }
			
			
			//Check what monsters are unlocked
			for(int i=0; i<6; i++)
			{
				// Unlock flags for monsters 0 to 5 are saved as strings: only "true" unlocks, any
				// other stored value locks, and a missing key leaves the passer's own default
				// untouched.
				if(PlayerPrefs.HasKey ("monster" + i))
				{
					if(PlayerPrefs.GetString("monster" + i) == "true")
					{
						varPass.monsterUnlocked[i] = true;
					}
					else{
						varPass.monsterUnlocked[i] = false;
					}
				}
			}

        }
		//check whether passer exists
        if (GameObject.Find("varPasser") != null)
        {
            // Finds the passer by name, whether it was just made above or survived an earlier
            // scene load.
            variablePasserObject = GameObject.Find("varPasser");
            varPass = variablePasserObject.GetComponent<variablePasser>();
        }
		
		
		resetValue = 0;
        // Clears the wipe counter checked in OnGUI and the HUD's static pressed flag, so a fresh
        // menu starts without a pending reset or press.
        hudMenuButton.buttonPressed = false;

		
		// Keeps the passer alive across scene loads so tokens, high score and unlock flags carry
		// over.
		DontDestroyOnLoad(variablePasserObject);
       
	 

        
        // Buttons and screens are turned 180 degrees about Y; the background and logo get an extra
        // 90 degree tilt about X, and text keeps no rotation.
        buttonRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        bgRotation = Quaternion.Euler(new Vector3(90, 180, 0));
        logoRotation = Quaternion.Euler(new Vector3(90, 180, 0));
        textRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        // Base depth: buttons and screens sit at z 1, the background at z 2 and the logo at z -1.
        screenDistance = 1.0f;

		
        // Every position below is laid out from this one camera position, captured once, so later
        // camera moves do not carry the menu along.
        mainCamPos = Camera.mainCamera.transform.position; //camera pos
		
        // Offsets are added to the camera position at screen depth, so the play button lands 4
        // units right of and 3 below the camera, scaled to 4 by 3.
        createButton(new Vector3(4, -3, 0), new Vector3(4, 3, 0.1f), playButton, "playButton");
        createButton(new Vector3(4, 3.5f, 0), new Vector3(3, 2, 0.1f), howButton, "howButton");
        createButton(new Vector3(4, 1.5f, 0), new Vector3(3, 2, 0.1f), scoreButton, "scoreButton");
        createButton(new Vector3(4, -0.5f, 0), new Vector3(3, 2, 0.1f), creditsButton, "creditsButton");
        createButton(new Vector3(-5, -3.5f,  0), new Vector3(1.75f, 1.3f, 0.1f), sfxButton, "sfxButton");
        createButton(new Vector3(-3, -3.5f, 0), new Vector3(1.75f, 1.3f, 0.1f), musicButton, "musicButton");
		createButton(new Vector3(0, -3.5f,0), new Vector3(3f, 2f, 0.1f), unlockButtonMain, "unlockButtonMain");
		//menu bg

		
		menuBg = Instantiate(Resources.Load("menu/menuBg"), new Vector3(mainCamPos.x, mainCamPos.y, 2*screenDistance), bgRotation) as GameObject;
        menuBg.name = "menuBg";

        
        
        //credit Screen
        creditsScreen = Instantiate(Resources.Load("menu/creditsScreen"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
        creditsScreen.name = "creditsScreen";
        creditsScreen.tag = "other";

		creditsScreen.transform.parent = buttons.transform;
		
		creditsScreen2 = Instantiate(Resources.Load("menu/creditsScreen2"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
        creditsScreen2.name = "creditsScreen2";
        creditsScreen2.tag = "other";
		creditsScreen2.transform.parent = buttons.transform;
		
		//score
        highScoreScreen = Instantiate(Resources.Load("menu/highScoreScreen"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		highScoreScreen.name = "highScoreScreen";
        highScoreScreen.tag = "other";
		highScoreScreen.transform.parent = buttons.transform;
		
        highScoreText = Instantiate(Resources.Load("menu/scoreText"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), textRotation) as GameObject;
		highScoreText.name = "scoreText";
        highScoreText.transform.parent = highScoreScreen.transform;
		TextMesh highScoreTextMesh = highScoreText.GetComponent<TextMesh>();
        highScoreTextMesh.text = varPass.playerHighScore.ToString();
		highScoreTextMesh.characterSize = 0.02f;
		// Moves the score text right by 0.05 per character inside the score screen; a score of
		// 1234 has four characters, giving x = 0.2.
		highScoreText.transform.localPosition = new Vector3(0.05f*highScoreTextMesh.text.Length, 0, 0.1f);
		
		//unlockScreen
        unlockScreen = Instantiate(Resources.Load("menu/unlockScreen"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockScreen.name = "unlockScreen";
        unlockScreen.tag = "other";
		unlockScreen.transform.parent = buttons.transform;
		
		
		unlockInfo = Instantiate(Resources.Load("menu/unlockMonsterInfo"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockInfo.name = "unlockInfo";
        unlockInfo.tag = "other";
		unlockInfo.transform.parent = buttons.transform;
		
		unlockCollect = Instantiate(Resources.Load("menu/unlockCollect"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockCollect.name = "unlockCollect";
        unlockCollect.tag = "other";
		unlockCollect.transform.parent = unlockScreen.transform;
		// Set after parenting, so this position is relative to the unlock screen rather than the
		// world.
		unlockCollect.transform.localPosition = new Vector3(0.5f, 0.4f, 0.1f);
		

		unlockTokens = Instantiate(Resources.Load("menu/unlockTokens"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockTokens.name = "unlockTokens";
        unlockTokens.tag = "other";
		unlockTokens.transform.parent = unlockScreen.transform;
		unlockTokens.transform.localPosition = new Vector3(0.5f, 0.2f, 0.1f);
		
		
		// Empty object with no mesh, only a named, tagged and positioned anchor under the unlock
		// screen.
		unlockCollectCost = new GameObject();
		unlockCollectCost.name = "unlockCollectCost";
        unlockCollectCost.tag = "other";
		unlockCollectCost.transform.parent = unlockScreen.transform;
		unlockCollectCost.transform.localPosition = new Vector3(-0.25f, 0.4f, 0.1f);
		
		
		// Three digit objects under unlockCollect step leftwards 0.3 apart, at local x -0.7, -1.0
		// and -1.3, all at y 0.1.
		for(int i=0; i<3; i++)
		{
			unlockCost[i] = Instantiate(Resources.Load("digit"), Vector3.zero, buttonRotation) as GameObject;
			unlockCost[i].transform.parent = unlockCollect.transform;
			unlockCost[i].name = "unlockCost" + i;
			unlockCost[i].transform.localPosition = new Vector3(-0.7f - 0.3f*i, 0.1f, 0.1f);
		}
				
		
		unlockMonster = Instantiate(Resources.Load("menu/unlockMonster"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockMonster.name = "unlockMonster";
        unlockMonster.tag = "other";
		unlockMonster.transform.parent = buttons.transform;
		
		
		unlockConfirm = Instantiate(Resources.Load("menu/unlockConfirm"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockConfirm.name = "confirm";
        unlockConfirm.tag = "other";
		unlockConfirm.transform.parent = unlockMonster.transform;
		unlockConfirm.transform.localPosition = new Vector3(-0.4f, -0.4f, 0.1f);

		unlockPick = Instantiate(Resources.Load("menu/unlockPick"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockPick.name = "pick";
        unlockPick.tag = "other";
		unlockPick.transform.parent = unlockMonster.transform;
		unlockPick.transform.localPosition = new Vector3(0.4f, -0.4f, 0.1f);
		
		unlockChoose = Instantiate(Resources.Load("menu/unlockChoose"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockChoose.name = "chooseButton";
        unlockChoose.tag = "other";
		unlockChoose.transform.parent = buttons.transform;
		

		unlockButton = Instantiate(Resources.Load("menu/unlockButton"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockButton.name = "unlockButton";
        unlockButton.tag = "other";
		unlockButton.transform.parent = buttons.transform;
		
		//yesNo sreen
		unlockAction = Instantiate(Resources.Load("menu/unlockAction"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
		unlockAction.name = "unlockAction";
        unlockAction.tag = "other";
		unlockAction.transform.parent = buttons.transform;
		
		// Yes and No spawn at the world origin and are placed only by local position once parented
		// to the yes/no screen.
		unlockYes = Instantiate(Resources.Load("menu/unlockYes"), Vector3.zero, buttonRotation) as GameObject;
		unlockYes.name = "unlockYes";
        unlockYes.tag = "other";
		unlockYes.transform.parent = unlockAction.transform;
		unlockYes.transform.localPosition = new Vector3(-0.2f, -0.2f, 0.1f);
		
		unlockNo = Instantiate(Resources.Load("menu/unlockNo"), Vector3.zero, buttonRotation) as GameObject;
		unlockNo.name = "unlockNo";
        unlockNo.tag = "other";
		unlockNo.transform.parent = unlockAction.transform;
		unlockNo.transform.localPosition = new Vector3(0.2f, -0.2f, 0.1f);
		
		//Instructions screen
		
		helpScreen = Instantiate(Resources.Load("menu/help"), new Vector3(mainCamPos.x + 10, mainCamPos.y, screenDistance), buttonRotation) as GameObject;
        helpScreen.name = "helpScreen";
        helpScreen.tag = "other";
		helpScreen.transform.parent = buttons.transform;
		

		//back buttons
		
		resume = Instantiate(Resources.Load("menu/resume"), new Vector3(mainCamPos.x + 10, mainCamPos.y-3, screenDistance), buttonRotation) as GameObject;
		resume.name = "resumeButton";
        resume.tag = "other";
		resume.transform.parent = buttons.transform;
		

		

		next = Instantiate(Resources.Load("menu/unlockNext"), new Vector3(mainCamPos.x + 10, mainCamPos.y-3, screenDistance), buttonRotation) as GameObject;
		next.name = "next";
        next.tag = "other";
		next.transform.parent = buttons.transform;
		

		previous = Instantiate(Resources.Load("menu/unlockPrevious"), new Vector3(mainCamPos.x + 10, mainCamPos.y-3, screenDistance), buttonRotation) as GameObject;
		previous.name = "previous";
        previous.tag = "other";
		previous.transform.parent = buttons.transform;

		logoOffset = new Vector3(-2.5f, 1f, 0);
		
		// Unlike the buttons, the logo sits in front at negative depth, 2.5 left and 1 up of the
		// camera, and starts tilted by 7 degrees.
		logo = Instantiate(Resources.Load("menu/logo"), new Vector3(mainCamPos.x, mainCamPos.y, -screenDistance) + logoOffset, logoRotation) as GameObject;
		logo.transform.Rotate(Vector3.forward, -7);
        logo.name = "logo";
		logo.tag = "menu";
		logo.transform.parent = buttons.transform;
		
		
		// List index equals digit value, so drawNumber can use fontTex[digit]; these loads must
		// stay in order 0 to 9.
		fontTex = new List<Texture2D>();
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
		
    }
	float time;
	void Update () {
		time += Time.deltaTime;
		// The turn per frame is sin(time*5)/2 degrees times deltaTime*60, so the rate is
		// frame-rate independent and swings between +30 and -30 degrees per second; integrated,
		// the logo rocks about 6 degrees either side of a centre.
		logo.transform.Rotate(Vector3.forward, Mathf.Sin(time*5)/2*(Time.deltaTime*60));//oscillating
	}
	
	
	
	
	/// <summary>
	/// Camera position captured in Start; the anchor for every offset used there and in
	/// createButton.
	/// </summary>
	Vector3 mainCamPos;
	
    Quaternion buttonRotation;
    Quaternion bgRotation;
    Quaternion logoRotation;
    Quaternion textRotation;
    

    float screenDistance;
    GameObject buttons;
    GameObject resume;
    GameObject next;
    GameObject previous;

    GameObject creditsScreen;
	GameObject creditsScreen2;
	
    GameObject highScoreScreen;
    GameObject highScoreText;

    GameObject helpScreen;
    
	//other screens
	GameObject unlockScreen;
	GameObject unlockInfo;
	GameObject unlockMonster;
	GameObject unlockAction;
	GameObject unlockYes;
	GameObject unlockNo;
	
	GameObject unlockConfirm;
	GameObject unlockChoose;
	GameObject unlockPick;
	GameObject unlockCollect;
	GameObject unlockTokens;
	GameObject unlockCollectCost;

	/// <summary>
	/// Public, and set either in Start or, when null, by a name lookup in OnGUI.
	/// </summary>
	public GameObject variablePasserObject;
    public variablePasser varPass;
	
	
    GameObject playButton;
    Vector3 playButtonOffset;
    GameObject howButton;
    Vector3 howButtonOffset;
    GameObject scoreButton;
    Vector3 scoreButtonOffset;
    GameObject creditsButton;
    Vector3 creditButtonOffset;
	GameObject sfxButton;
	Vector3 sfxButtonOffset;
	GameObject musicButton;
	Vector3 musicButtonOffset;
	
	GameObject unlockButton;
	GameObject unlockButtonMain;
	
	GameObject menuBg;
    GameObject logo;
	Vector3 logoOffset;
	/// <summary>
	/// Created hidden as children of the music and sfx buttons by createButton.
	/// </summary>
	GameObject turnButtonMusic;
	GameObject turnButtonSFX;

	
    /// <summary>
    /// Loads the prefab at "menu/" plus path, places it at the camera position at screen depth plus
    /// the offset, names it after path, tags it "menu", parents it to the container and applies the
    /// scale. For "sfxButton" and "musicButton" it also adds a hidden overlay at local (0.4, 0.4,
    /// 0.1) and sets the matching static HUD sound flag on.
    /// </summary>
    void createButton(Vector3 buttonOffset, Vector3 buttonScale, GameObject button, string path)
    {

        button = Instantiate(Resources.Load("menu/" + path), new Vector3(mainCamPos.x, mainCamPos.y, screenDistance) + buttonOffset, buttonRotation) as GameObject;
        button.name = path;
        button.tag = "menu";
		button.transform.parent = buttons.transform;
		button.transform.localScale = buttonScale;
		
		if(path == "sfxButton")
		{
			turnButtonSFX = Instantiate(Resources.Load("menu/buttonTurn"), Vector3.zero, buttonRotation) as GameObject;
			turnButtonSFX.name = "sfxOff";
			turnButtonSFX.transform.parent = button.transform;
			turnButtonSFX.transform.localPosition = new Vector3(0.4f, 0.4f, 0.1f);
			turnButtonSFX.renderer.enabled = false;
			//set to on, then when buttons are instantiated after clicking game, it will not be toggled off for accidental off
			hudMenuButton.sfxOn = true;
		}
		if(path == "musicButton")
		{
			turnButtonMusic = Instantiate(Resources.Load("menu/buttonTurn"), Vector3.zero, buttonRotation) as GameObject;
			turnButtonMusic.name = "musicOff";
			turnButtonMusic.transform.parent = button.transform;
			turnButtonMusic.transform.localPosition = new Vector3(0.4f, 0.4f, 0.1f);
			turnButtonMusic.renderer.enabled = false;
			hudMenuButton.musicOn = true;
		}
		
		
    }
	
	/// <summary>
	/// Draws each character of the number's decimal string as a digit texture, stepping right by
	/// charSpacing. The number is expected to be non-negative, since each character is parsed as a
	/// single digit.
	/// </summary>
	void drawNumber(int number, float left, float top, float charWidth, float charHeight, float charSpacing)
	{
		int i=0;
		List<string> digits = new List<string>();
		int length = number.ToString().Length;
		for(i=0; i<length; i++)
		{	
			
			digits.Add("0");
			// Takes the i-th character of the decimal string; the "0" added just before is
			// overwritten at once.
			digits[i] = number.ToString().Substring(i, 1);
			

			int digit = int.Parse(digits[i]);//convert into int
			// Example: 305 with left 10 and spacing 20 draws 3 at x 10, 0 at x 30 and 5 at x 50,
			// all at the same top.
			GUI.DrawTexture(new Rect(i*charSpacing+left, top, charWidth, charHeight), fontTex[digit]);
			
		}
		
		digits.Clear();
	}
	
	public int resetValue;
    /// <summary>
    /// Unity calls OnGUI once per GUI event, which can be several times per frame, so the drawing
    /// and the reset check below both run on every call.
    /// </summary>
    void OnGUI()
    {
		if(variablePasserObject != null)
		{
			// Scale factors relative to screen size: on a 1000x600 screen scaleWidth is 1.0 and
			// scaleHeight is 0.9, so the token icon is (width-10) by 27 pixels.
			float scaleWidth = 0.001f * Screen.width;
			float scaleHeight = 0.0015f * Screen.height;
			
			GUI.DrawTexture(new Rect(30, 15, (tokenTex.width-10) * scaleWidth, (30) * scaleHeight), tokenTex);
			// Digits start just right of the token icon, 30 pixels from the left edge, and step
			// 20*scaleWidth apart while each is drawn 30*scaleWidth wide.
			drawNumber(variablePasserObject.GetComponent<variablePasser>().playerTokens, tokenTex.width * scaleWidth + 30, 20, (30) * scaleWidth, (30) * scaleHeight, (20) * scaleWidth);
		}
		else
		{
			// While no passer is found, nothing is drawn; the counter appears on a later call once
			// the lookup succeeds.
			variablePasserObject = GameObject.Find("varPasser");
		}
		
		// resetValue is only zeroed in this class; once it rises above 10, saved data and the
		// passer's progress are wiped in one pass.
		if(resetValue > 10)
		{
			PlayerPrefs.DeleteAll();
			
			varPass.playerTokens = 0;
			varPass.playerHighScore = 0;
			highScoreText.GetComponent<TextMesh>().text = "0";
			
			varPass.monsterPicked = 0;
			
			// After the loop, monster 0 is unlocked, monsters 1 to 4 are locked, and the flag for
			// monster 5 is left as it was.
			for(int i=0; i<5; i++)
			{
				varPass.monsterUnlocked[i] = false;
				varPass.monsterUnlocked[0] = true;
			}
			
			resetValue = 0;
		}
    }
	
	//all values
	public string tokens;
	
	/// <summary>
	/// Public and never set in this class; its width sizes the token icon and decides where the
	/// first digit starts.
	/// </summary>
	public Texture2D tokenTex;
	public GUIStyle guiScore;
	
	public List<Texture2D> fontTex;//zero to nine textures list
	/// <summary>
	/// Three entries, matching the loop in Start that fills them.
	/// </summary>
	public GameObject[] unlockCost = new GameObject[3];
}
