/*
 * Drives an instruction scene: a blinking touch hint, a player spawned on request and, once the
 * player has touched, timed hint texts, slow enemy spawns and finally the Go button. Other scripts
 * steer it through the static flags playerSpawn, playerSpawn2, hasTouched and resetTouch, which
 * Update polls each frame.
 */
using UnityEngine;

public class Instruct : MonoBehaviour {
	
	public GameObject[] enemiesToSpawn;
	public GameObject spawnLocation;
	
	public GameObject player;
	public GameObject player2;
	
	public static bool playerSpawn = true;
	public static bool playerSpawn2;
	
	public static bool hasTouched;
	public GameObject goButton;
	
	public GameObject blackHole;
	
	public GameObject instructTouch;
	public GameObject textParticle;
	
	public SpriteRenderer touchInstruct;
	public Sprite[] touchInstructTextures;
	
	private float touchInstructTimer;
	
	private float enemySpawnTimer01 = 1f;
	private float enemySpawnTimer02 = 3f;
	
	public static bool instructActive;
	private float touchedTimer;
	
	public static bool resetTouch;
	
	public TextMesh instructText;
	
	private bool particle01;
	private bool particle02;

	/// <summary>
	/// Shows the touch hint and first text and hides the Go button; Update calls it again on
	/// resetTouch.
	/// </summary>
	void Start () {
		goButton.SetActive(false);
		instructTouch.SetActive(true);
		
		particle01 = false;
		particle02 = false;
		instructText.text = "touch to move planet";
	}

	void Update () {
		
		if (resetTouch) {
			hasTouched = false;
			touchedTimer = 0f;
			// Back to the hint, the text, the hidden Go button and both particle flags as Start set them.
			Start();
			resetTouch = false;
		}
		
		//-----------------------------------TouchInstruction--------------------------------------
		
		touchInstructTimer += Time.deltaTime;
		
		// Every 0.75 seconds the hint alternates between the first two sprites; a sprite that is
		// neither stays as it is.
		if (touchInstructTimer > 0.75f) {
			
			if(touchInstruct.sprite == touchInstructTextures[0]) {
				touchInstruct.sprite = touchInstructTextures[1];
			}
			else if (touchInstruct.sprite == touchInstructTextures[1]) {
				touchInstruct.sprite = touchInstructTextures[0];
			}
				
			touchInstructTimer = 0f;
		}
		
		
		//-----------------------------------Enemy Spawning---------------------------------------
		
		enemySpawnTimer01 += Time.deltaTime;
		
		// The timer keeps counting before the first touch, so the first enemy can appear right
		// away; restarting at -2 spaces later spawns 5 seconds apart.
		if (enemySpawnTimer01 >= enemySpawnTimer02 && hasTouched == true) {
			Instantiate(enemiesToSpawn [0], new Vector3 (-3f, -4.5f, 0), Quaternion.identity);
			enemySpawnTimer01 = -2f;
		}
		
		//-----------------------------------PlayerSpawn------------------------------------------
		
		if(playerSpawn) {
			// Each spawn flag is cleared on use, so each request makes one instance.
			Instantiate (player, new Vector3 (0, .8f, 0), Quaternion.identity);
			playerSpawn = false;
			
			blackHole.SetActive(true);
		}
		
		if (playerSpawn2) {
			Instantiate (player2, new Vector3 (0, 0, 0), Quaternion.identity);
			playerSpawn2 = false;
		}
		
		//--------------------------------------InstructText--------------------------------------
		
		if(hasTouched) {
		
			touchedTimer += Time.deltaTime;
			
			// From 4 to 8 seconds after the touch the second hint shows, 8 to 10 keeps it, and
			// from 10 the Go button appears; each change spawns one particle burst.
			if (touchedTimer >= 4f && touchedTimer < 8f) {
				
				if(!particle01) {
					Instantiate(textParticle, instructText.transform.position, Quaternion.identity);
					particle01 = true;
				}
				
				instructText.text = "avoid all obstacles";
			}
			else if (touchedTimer >= 10f) {
			
				if(!particle02) {
					Instantiate(textParticle, instructText.transform.position, Quaternion.identity);
					particle02 = true;
				}
				
				instructTouch.SetActive(false);
				goButton.SetActive(true);
				instructText.text = " ";
			}
		}
	}
}
