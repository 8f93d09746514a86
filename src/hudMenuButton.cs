/*
 * Drives the HUD pause, music and sound-effect buttons, which share this script and are told apart
 * by GameObject name. While the cursor is over a button, the parent's inputManager is flagged as
 * hovering. A held left button acts once, and the static buttonPressed latch blocks repeats until
 * Update sees the release. Other scripts read musicOn and sfxOn, and they play sounds only while
 * sfxOn is set.
 */
using UnityEngine;

public class hudMenuButton : MonoBehaviour
{
	inputManager input;
	public static bool musicOn = true;
	public static bool sfxOn = true;
	/// <summary>
	/// Static, so one press latches every HUD and pause-menu button at once; pauseButtonScript also
	/// sets and clears it.
	/// </summary>
	public static bool buttonPressed;
	Texture2D musicOnTex;
	Texture2D musicOffTex;
	Texture2D sfxOnTex;
	Texture2D sfxOffTex;
	AudioClip click;

	void Start ()
	{
		// Needs the button to be a child of the object holding inputManager, because OnMouseOver
		// and OnMouseExit dereference input.
		input = (inputManager)transform.parent.gameObject.GetComponent("inputManager");
		
		click = Resources.Load("sound/click") as AudioClip;
		musicOnTex = Resources.Load("menu/hudMusicTex") as Texture2D;
		musicOffTex = Resources.Load("menu/hudMusicOffTex") as Texture2D;
		sfxOnTex = Resources.Load("menu/hudSFXTex") as Texture2D;
		sfxOffTex = Resources.Load("menu/hudSFXOffTex") as Texture2D;
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonUp(0)){
			buttonPressed = false;
		}
	}

	void OnMouseOver ()
	{
		input.hooverButton = true;
		// GetMouseButton is true on every frame the button is held, so without the latch a held
		// click would flip music or effects each frame.
		if (Input.GetMouseButton(0) && !buttonPressed){
			if (gameObject.name == "pauseButton" && !input.playerDead){
				input.pause = true;
			}
			if (gameObject.name == "hudMusicButton"){
				if (musicOn){
					MeshRenderer musicRenderer = gameObject.GetComponent("MeshRenderer") as MeshRenderer;
					musicRenderer.renderer.material.SetTexture("_MainTex", musicOffTex);
					musicOn = false;
				} else {
					MeshRenderer musicRenderer = gameObject.GetComponent("MeshRenderer") as MeshRenderer;
					musicRenderer.renderer.material.SetTexture("_MainTex", musicOnTex);
					musicOn = true;
				}
			}
			if (gameObject.name == "hudSFXButton"){
				if (sfxOn){
					MeshRenderer sfxRenderer = gameObject.GetComponent("MeshRenderer") as MeshRenderer;
					sfxRenderer.renderer.material.SetTexture("_MainTex", sfxOffTex);
					sfxOn = false;
				} else {
					MeshRenderer sfxRenderer = gameObject.GetComponent("MeshRenderer") as MeshRenderer;
					sfxRenderer.renderer.material.SetTexture("_MainTex", sfxOnTex);
					sfxOn = true;
				}
			}
			// Runs after the toggle: switching effects off is silent, switching them on clicks.
			if (sfxOn){
				input.playerSoundSource.audio.clip = click;
				input.playerSoundSource.Play();
			}
			
			buttonPressed = true;
		}
	}
	
	void OnMouseExit()
	{
		input.hooverButton = false;
	}
}
