using UnityEngine;

public class gadgetObject : MonoBehaviour {

    /// <summary>
    /// Parent object; Start reads the inputManager from it, so this object must be a child of one.
    /// </summary>
    private GameObject gameParent;
    private GameObject player;
    /// <summary>
    /// Stays true until the player first passes this object's x, so the combo settlement in Update
    /// runs at most once per object.
    /// </summary>
    private bool checkPlayerLocation = true;
    private AudioClip catchThis;

    private inputManager input;

    /// <summary>
    /// Spawn position captured in Start; out-of-range coins drift back toward it.
    /// </summary>
    private Vector3 startPos;
    
    /// <summary>
    /// Static, so it is shared by every instance: the first settlement on any object clears it, and
    /// from then on each settlement adds the pending comboTotalValue into comboTotal.
    /// </summary>
    public static bool firstCoins = true;

	// Use this for initialization
	void Start () {

        gameParent = transform.parent.gameObject;
        input = gameParent.GetComponent<inputManager>();
        player = input.player;            
        catchThis = Resources.Load("sound/catchItem") as AudioClip;
        startPos = gameObject.transform.position;
	}
	
    void Update() {
        // Spins only while the object is no more than 100 units ahead of the player on x, at a
        // rate scaled by frame time.
        if( player != null && gameObject.transform.position.x < player.transform.position.x + 100 ) {
        transform.RotateAround(Vector3.up, 2 * Time.deltaTime);
        }

        if(player != null) {
            // When the player has passed and isn't stuck to the pudding, the combo is settled. For
            // example, with comboTotalValue 3 and firstCoins false, comboTotal grows by 3 and both
            // counters reset to 0.
            if(player.transform.position.x > transform.position.x && checkPlayerLocation == true && input.currentPudding.GetComponent<puddingObject>().playerSticky == false) {
                playerObject playerScript = Camera.main.GetComponent<playerObject>();
                if(firstCoins == false) {
                    playerScript.comboTotal = playerScript.comboTotal + playerScript.comboTotalValue;
                }     
                playerScript.comboValue = 0;
                playerScript.comboTotalValue = 0; 
                checkPlayerLocation = false;
                firstCoins = false;
            }

            if(input.coinFollow == true) {
            Vector3 direction = player.transform.position - transform.position;

            // Inside 10 units, an impulse of half the offset is added every frame; an offset of
            // length 8 gives an impulse of 4 toward the player.
            if(direction.magnitude < 10) {
                    if(gameObject.rigidbody != null){
                        gameObject.rigidbody.AddForce(direction / 2, ForceMode.Impulse);
                    }
            }
            else {
                // Out of range, motion stops and x and y each step back toward startPos by
                // deltaTime per frame, about one unit per second; z is left as is.
                if(rigidbody != null) rigidbody.velocity = Vector3.zero;
                if(transform.position.x > startPos.x) {
                    transform.position -= new Vector3(Time.deltaTime,0,0);
                }
                else if(transform.position.x < startPos.x) {
                    transform.position += new Vector3(Time.deltaTime,0,0);
                }
                if(transform.position.y > startPos.y) {
                    transform.position -= new Vector3(0,Time.deltaTime,0);
                }
                else if(transform.position.y < startPos.y) {
                    transform.position += new Vector3(0,Time.deltaTime,0);
                }
            }         
        }
        }
    }

    void OnTriggerEnter(Collider col) {
        if(col.gameObject == player) {       
            ParticleEmitter particle= GetComponentInChildren<ParticleEmitter>();
            // Detaching the emitter and zeroing emission lets particles already emitted finish,
            // and autodestruct then removes the emitter once it is empty.
            particle.transform.parent = null;
            particle.maxEmission = 0;
            particle.minEmission = 0;
            particle.GetComponent<ParticleAnimator>().autodestruct = true;

            if(hudMenuButton.sfxOn == true) {
            input.playerSoundSource.audio.clip = catchThis;
            input.playerSoundSource.Play();
            }

            playerObject playerScript = Camera.main.GetComponent<playerObject>();
            // Each coin gives 10 times the multiplier. From the second coin of a combo it also
            // gives 10 more: at multiplier 2 that coin scores 30.
            playerScript.scoreValue = playerScript.scoreValue + (playerScript.multiplierValue*10);
            playerScript.comboValue = playerScript.comboValue + 1;
            if(playerScript.comboValue > 1) {
                playerScript.comboTotalValue = playerScript.comboTotalValue + 1;
                playerScript.scoreValue = playerScript.scoreValue + 10;
            }
            // Before the first settlement, combo coins add to comboTotal directly.
            if(firstCoins == true && playerScript.comboValue > 1) {
                playerScript.comboTotal = playerScript.comboTotal + 1;
            }

            // The expFlash prefab is set up to show only glow, light and sparks, yellow at size 2.
            GameObject explosion = Instantiate(Resources.Load("expFlash"), transform.position, Quaternion.identity) as GameObject;
            Detonator d= explosion.GetComponent<Detonator>();
            d.autoCreateFireball = false;
            d.autoCreateForce = false;
            d.autoCreateGlow = true;
            d.autoCreateHeatwave = false;
            d.autoCreateLight = true;
            d.autoCreateShockwave = false;
            d.autoCreateSmoke = false;
            d.autoCreateSparks = true;
            d.size = 2.0f;
            d.color = Color.yellow;

            Destroy(gameObject);
        }
    }
}
