/*
 * Runs a round of the game: RoundReset starts it, Update spawns enemies, fills a score bar and
 * animates the black hole each frame, and RoundEnd stops it once a collision is flagged. Other
 * scripts steer it through static flags such as goButtonActivated, fromMain2, collided,
 * backToMainCheck, the pointZone flags and the black hole temp flags, which Update polls. After
 * RoundEnd, a timed sequence expands the black hole and then shows the replay, back and high score
 * controls. Unless the "removeads" product was bought, each five rounds that end without an ad are
 * followed by one that ends with an interstitial. Best score, games played and the ad counter live
 * in SaveManager and are saved when they change.
 */
using UnityEngine;
using SA.Pattern;

public class Gameplay : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject replayButton;
	public GameObject backButton;
	public GameObject GameMusicPlayer;
	
	public GameObject scoreVisible;
	public GameObject highScoreVisible;
	
	public TextMesh playerScoreText;
	public TextMesh playerHighScoreText;
	
	public static bool goButtonActivated;
	public static bool fromMain2;
	public static bool gameOn;

	public static bool collided;
	private bool doItOnce = true;
	
	public static bool doubleCheck;
	public static bool backToMainCheck;
	
	public static int playerScore;
	
	private float timedButtons;
	public static bool timedButtons1;
	private bool interstitialGo;
	private float delayForAd;
	private bool timedButtonsAdDelay;
	
	public GameObject player;
	
	/// <summary>
	/// Set by other scripts; only the first true zone, checked from 1 to 4, adds score progress.
	/// </summary>
	public static bool pointZone1;
	public static bool pointZone2;
	public static bool pointZone3;
	public static bool pointZone4;
	
	public GameObject blackHole;
	public ParticleSystem blackHoleInnerParticle;
	public ParticleSystem deathParticle01;
	public ParticleSystem deathParticle02;
	
	private bool blackHoleExpand = false;
	private bool blackHoleContract = false;
	/// <summary>
	/// Scale change per second for the full expansion and contraction; the temporary pulse uses
	/// 1/64 of it.
	/// </summary>
	private float blackHoleSizeSpeed = 1.5f;
	
	public GameObject blackholeExpand;
	private float blackholeExpandTimer;
	public static bool blackHoleTempExpand;
	public static bool blackHoleTempContract;
	
	/// <summary>
	/// enemySpawnTimer01 is elapsed time and enemySpawnTimer02 the spawn interval it must reach.
	/// </summary>
	private float enemySpawnTimer01 = 1f;
	private float enemySpawnTimer02 = 2.25f;
	
	public GameObject[] enemiesToSpawn;
	public GameObject[] enemiesToSpawnSpecial;
	public GameObject spawnLocation;
	
	public GameObject playerScoreBall;
	private float playerScoreBallValue;
	
	public static float playerSpinSpeed = 2.75f;
	public static bool playerSpinLeft = true;
	public static bool playerSpinRight = false;
	
	public static bool firstRunGP = false;
	
	public static float orbitShrinkSpeed = 0.01f;
	
	private bool slowMusic;
	
	private bool achieveCheck01;
	private bool achieveCheck02;
	private bool achieveCheck03;
	private bool achieveCheck04;
	private bool achieveCheck05;
	private bool achieveCheck06;
	private bool achieveCheck07;
	private bool achieveCheck08;
	private bool achieveCheck09;
	private bool achieveCheck10;
	private bool achieveCheck11;
	private bool achieveCheck12;
	private bool achieveCheck13;
	private bool achieveCheck14;
	private bool achieveCheck15;


	/// <summary>
	/// Hides the round-end controls and both score displays and leaves gameOn false, so nothing
	/// spawns or scores until RoundReset runs.
	/// </summary>
	void Start () 
	{
		backButton.gameObject.SetActive (false);
		
		scoreVisible.gameObject.SetActive (false);
		highScoreVisible.gameObject.SetActive (false);
		replayButton.gameObject.SetActive(false);
		
		gameOn = false;
		
	}
	
	/// <summary>
	/// Moves spawnLocation just outside the camera view for the next enemy: Random.Range(0, 100)
	/// gives 0 to 99, split into four bands of 25 for the left, right, top and bottom edges, each
	/// at viewport depth 35. The coordinate along that edge is then replaced by a random value in
	/// [-4, 4]; a roll of 30 with offset 2.5 puts the point right of the screen at y = 2.5. An
	/// offset of exactly zero re-rolls both values by recursion.
	/// </summary>
	public void ChooseSpawn() {
	
		int randomLocation = Random.Range (0, 100);
		float randomSpawnPosition = Random.Range (-4.0f, 4.0f);
		
		if (randomSpawnPosition != 0) {
			if (randomLocation >= 0 && randomLocation <= 24) {
				spawnLocation.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (-0.25f, 0, 35f));
				spawnLocation.transform.position= new Vector3 (spawnLocation.transform.position.x, randomSpawnPosition, spawnLocation.transform.position.z);
			}
			else if (randomLocation >= 25 && randomLocation <= 49 ) {
				spawnLocation.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (1.25f, 0, 35f));
				spawnLocation.transform.position= new Vector3 (spawnLocation.transform.position.x, randomSpawnPosition, spawnLocation.transform.position.z);
			}
			else if (randomLocation >= 50 && randomLocation <= 74 ) {
				spawnLocation.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0, 1.25f, 35f));
				spawnLocation.transform.position= new Vector3 (randomSpawnPosition, spawnLocation.transform.position.y, spawnLocation.transform.position.z);
			}
			else if (randomLocation >= 75 && randomLocation <= 100) {
				spawnLocation.transform.position = Camera.main.ViewportToWorldPoint (new Vector3 (0, -0.25f, 35f));
				spawnLocation.transform.position= new Vector3 (randomSpawnPosition, spawnLocation.transform.position.y, spawnLocation.transform.position.z);
			}
		}
		else {
			ChooseSpawn();
		}
	}

	/// <summary>
	/// Blocks run in a fixed order each frame: post-round controls and ads, round start and end
	/// requests, the four black hole animations, main gameplay, the back-to-menu request and the
	/// music fade. Later blocks see flags that earlier blocks changed in the same frame.
	/// </summary>
	void Update () 
	{
		// Post-round sequence started by RoundEnd: at 0.75 seconds the black hole expands, and
		// from 1 second the controls appear, possibly after an ad.
		if (timedButtons1) {
			timedButtons += Time.deltaTime;
			
			if(timedButtons >= 0.75f) {
				blackHoleExpand = true;
			}
			
			// The expand sound is played on each frame that falls inside this 0.05 second window.
			if( timedButtons >= 0.750f && timedButtons <= 0.8f) {
				AudioManager.Instance.PlayExpand();
			}
			
			if(timedButtons >= 1.0f) {
				// Without the purchase, showAd counts rounds whose controls appeared directly:
				// counts 0 to 4 show them at once and add one, and 5 or more switches to the ad
				// delay path. Traced from 0, rounds one to five show the controls directly and the
				// sixth waits for an ad.
				if(!UM_InAppPurchaseManager.Client.IsProductPurchased("removeads")) {
					if(SaveManager.showAd <= 4 && !timedButtonsAdDelay) {
						backButton.gameObject.SetActive(true);
						replayButton.gameObject.SetActive(true);
						highScoreVisible.gameObject.SetActive(true);
						timedButtons1 = false;
						timedButtons = 0f;
						
						SaveManager.showAd += 1;
						SaveManager.SaveData();
					}
					else if (SaveManager.showAd >= 5) {
						timedButtonsAdDelay = true;
						
					}
					
					// The count reaches 4 in the same frame as the increment above, so the
					// interstitial is loaded ahead of the round that shows it.
					if(SaveManager.showAd == 4) {
						UM_AdManager.LoadInterstitialAd();
					}
					
					// At 1.5 seconds of delay the counter is reset and saved and the ad is
					// requested; at 2.15 seconds the controls appear and the delay state clears.
					if(timedButtonsAdDelay) {
						delayForAd += Time.deltaTime;
						
						if(delayForAd >= 1.5f && !interstitialGo) {
							SaveManager.showAd = 0;
							SaveManager.SaveData();
							interstitialGo = true;
						}
						
						if(delayForAd >= 2.15f) {
							backButton.gameObject.SetActive(true);
							replayButton.gameObject.SetActive(true);
							highScoreVisible.gameObject.SetActive(true);
							timedButtons1 = false;
							timedButtons = 0f;
							timedButtonsAdDelay = false;
							delayForAd = 0f;
						}
					}
				}
				else {
					// With ads removed, the controls appear as soon as the timer passes 1 second.
					backButton.gameObject.SetActive(true);
					replayButton.gameObject.SetActive(true);
					highScoreVisible.gameObject.SetActive(true);
					timedButtons1 = false;
					timedButtons = 0f;
				}
			}
		}
		
		// ShowInterstitialAd is called on each frame from the 1.5 second mark until delayForAd
		// returns to zero at 2.15 seconds; that reset happens earlier in this same Update, so the
		// flag clears in that frame.
		if(interstitialGo) {
			
			UM_AdManager.ShowInterstitialAd();
			
			if(delayForAd == 0f) {
				interstitialGo = false;
			}
		}
		
		
		// Both requests start a round through RoundReset. RoundReset clears goButtonActivated, so
		// that request runs once; fromMain2 is not cleared in this class, so it calls RoundReset
		// on each frame it stays true.
		if (fromMain2) {
			RoundReset();	
		}
		
		if (goButtonActivated) {
			RoundReset();	
		}
		
		// doItOnce limits RoundEnd to one call per round, since collided stays set until
		// RoundReset clears it.
		if (collided) {
			if (doItOnce) {
				RoundEnd();
				doItOnce = false;
			}
		}
		
		//--------------------------------------BlackHole Expand and Contract----------------------------------------------
		if (blackHoleExpand) {
		
			// Full expansion after a round: inner particles stop, the scale grows 1.5 per second
			// and the hole moves to the origin at 0.05 / 1.25 * 60 = 2.4 units per second. From
			// the resting scale 0.045 it reaches 0.525 in about 0.32 seconds, then snaps to
			// exactly 0.525 at the origin, sets GUIManager.hideAds and starts both death
			// particles.
			blackHoleInnerParticle.Stop();
			blackHoleInnerParticle.Clear();
		
			if (blackHole.transform.localScale.x < .525f) {
				blackHole.transform.localScale = new Vector3 (blackHole.transform.localScale.x + blackHoleSizeSpeed * Time.deltaTime, blackHole.transform.localScale.y + blackHoleSizeSpeed * Time.deltaTime, blackHole.transform.localScale.z + blackHoleSizeSpeed * Time.deltaTime);
			
				blackHole.transform.position = Vector3.MoveTowards(blackHole.transform.position, new Vector3(0, 0, 0), .05f * Time.deltaTime / 1.25f * 60);
			
			}
			else {
				GUIManager.hideAds = true;
				deathParticle01.Play();
				deathParticle02.Play();
				blackHole.transform.localScale = new Vector3 (.525f, .525f, .525f);
				blackHole.transform.position = new Vector3(0f, 0f, 0f);
				blackHoleExpand = false;
			}
		}
		
		if (blackHoleContract) {
		
			// Reverse of the expansion, started by RoundReset: death particles are cleared and the
			// hole shrinks at 1.5 per second toward its resting state of scale 0.045 at (0, 0.8,
			// 0), where it is snapped.
			blackHoleInnerParticle.Play();
		
			deathParticle01.Stop();
			deathParticle02.Stop();
			deathParticle01.Clear();
			deathParticle02.Clear();
		
			if (blackHole.transform.localScale.x > .045f) {
				blackHole.transform.localScale = new Vector3 (blackHole.transform.localScale.x - blackHoleSizeSpeed * Time.deltaTime, blackHole.transform.localScale.y - blackHoleSizeSpeed * Time.deltaTime, blackHole.transform.localScale.z - blackHoleSizeSpeed * Time.deltaTime);
			
				blackHole.transform.position = Vector3.MoveTowards(blackHole.transform.position, new Vector3(0f, .8f, 0f), .05f * Time.deltaTime / 1.25f * 60);
			}
			else {
				blackHole.transform.localScale = new Vector3 (.045f, .045f, .045f);
				blackHole.transform.position = new Vector3(0f, .8f, 0f);
				blackHoleContract = false;
			}
		}
		
		//------------------------------------------------------- BlackHole Temp Expand-------------------------------------------------
		
		
		
			if (blackHoleTempExpand) {
				
					// Temporary pulse requested through the static flag: growth runs at 1.5 / 64,
					// about 0.023 per second, so going from 0.045 to just over 0.1 takes roughly
					// 2.3 seconds. While growing, one blackholeExpand object spawns at the hole's
					// resting position each time the timer passes 0.15 seconds; past 0.1 the pulse
					// hands over to the temporary contraction.
					blackholeExpandTimer += Time.deltaTime;
				
					if (blackHole.transform.localScale.x <= .1f) {
						blackHole.transform.localScale = new Vector3 (blackHole.transform.localScale.x + blackHoleSizeSpeed/64f * Time.deltaTime, blackHole.transform.localScale.y + blackHoleSizeSpeed/64f * Time.deltaTime, blackHole.transform.localScale.z + blackHoleSizeSpeed/64f * Time.deltaTime);
						
						if(blackholeExpandTimer > 0.15f) {
							Instantiate (blackholeExpand, new Vector3(0f, 0.8f, 0f), Quaternion.identity);
							blackholeExpandTimer = 0;
						}
					}
					else {
						blackHoleTempExpand = false;
						blackHoleTempContract = true;
					}
				
			}
		
		if (blackHoleTempContract) {
			
			// Shrinks at the same slow rate back to 0.045, then clears both temporary flags.
			if (blackHole.transform.localScale.x > .045f) { 
					blackHole.transform.localScale = new Vector3 (blackHole.transform.localScale.x - blackHoleSizeSpeed/64f * Time.deltaTime, blackHole.transform.localScale.y - blackHoleSizeSpeed/64f * Time.deltaTime, blackHole.transform.localScale.z - blackHoleSizeSpeed/64f * Time.deltaTime);
			}
			else {
					blackHole.transform.localScale = new Vector3 (.045f, .045f, .045f);
					blackHoleTempExpand = false;
					blackHoleTempContract = false;
			}
				
		}
		
		//---------------------------------------Main gameplay----------------------------------------------------
		if (gameOn) {
		
			scoreVisible.gameObject.SetActive (true);
			
			// A score of zero shows no text rather than 0.
			if (playerScore == 0) {
				playerScoreText.text = null;
			}
			else {
				playerScoreText.text = playerScore.ToString();
			}
			
			// playerScoreBallValue is progress toward the next point, shown as the score ball's x
			// scale; at 1.0 it becomes one point, resets and checks achievements. The scale is set
			// before this frame's gain is added, so the display lags one frame.
			if (playerScoreBallValue >= 1.0f) {
				playerScore += 1;
				playerScoreBallValue = 0f;
				
				
				
				AchievementCheck();
			}
			
			playerScoreBall.transform.localScale = new Vector3(playerScoreBallValue, playerScoreBall.transform.localScale.y, playerScoreBall.transform.localScale.z);
			
			// Progress per second is 1, 0.75, 0.5 or 0.25 for zones 1 to 4, so a point takes one
			// second in zone 1 and four in zone 4; with no zone set nothing accrues.
			if (pointZone1) {
				playerScoreBallValue += Time.deltaTime * 1.0f;
			}
			
			else if (pointZone2) {
				playerScoreBallValue += Time.deltaTime * 0.75f;
			}
			
			else if (pointZone3) {
				playerScoreBallValue += Time.deltaTime * 0.50f;
			}
			
			else if (pointZone4) {
				playerScoreBallValue += Time.deltaTime * 0.25f;
			}
			
			// A spawn happens when elapsed time reaches the interval, which starts at 2.25
			// seconds. The score ranges of the tiers below don't overlap, so at most one enemy
			// spawns per frame.
			enemySpawnTimer01 += Time.deltaTime;
			
			if (enemySpawnTimer01 >= enemySpawnTimer02) {
				// At score 0 the enemy appears at a fixed point below the screen, and the timer
				// restarts at -1, making the next wait 3.25 seconds.
				if(playerScore == 0) {
					Instantiate(enemiesToSpawn [0],new Vector3(0.010f, -5f, 0f), Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = -1f;
				}
				
				// From score 1 the enemy spawns at the point ChooseSpawn picked last and a new
				// point is picked. Each tier shortens the interval per spawn, here by 0.05: four
				// spawns from 2.25 bring it to 2.05.
				if (playerScore > 0 && playerScore < 5) {
					Instantiate(enemiesToSpawn [0], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					enemySpawnTimer02 -= .05f;
				}
				
				if (playerScore >= 5 && playerScore < 10) {
					
					// Random.Range with int bounds excludes the upper bound, so this tier picks
					// from the first two prefabs; each later tier adds one more, and from 50 the
					// whole array is used. The 40 to 49 tier needs at least seven entries.
					int randomEnemies1 = Random.Range(0, 2);
					
					Instantiate(enemiesToSpawn [randomEnemies1], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					enemySpawnTimer02 -= .025f;
				}
				
				if (playerScore >= 10 && playerScore < 15) {
					
					int randomEnemies2 = Random.Range(0, 3);
					
					Instantiate(enemiesToSpawn [randomEnemies2], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					enemySpawnTimer02 -= .02f;
				}
				
				if (playerScore >= 15 && playerScore < 20) {
					
					int randomEnemies3 = Random.Range(0, 4);
					
					Instantiate(enemiesToSpawn [randomEnemies3], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					enemySpawnTimer02 -= .01f;
				}
				
				if (playerScore >= 20 && playerScore < 30) {
					
					int randomEnemies4 = Random.Range(0, 5);
					
					Instantiate(enemiesToSpawn [randomEnemies4], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					
					// From score 20 the interval only shrinks while it is at least 1 second, so it
					// settles just under 1.
					if (enemySpawnTimer02 >= 1f) {

							enemySpawnTimer02 -= .005f;
					}
					
					// A roll of 75 to 99, a 25% chance, restarts the timer at 0.75 instead of 0,
					// bringing the next enemy 0.75 seconds early; later tiers raise the chance to
					// 27%, 30% and 35%.
					int randomExtraSpeed4 = Random.Range(0, 100);
					
					if (randomExtraSpeed4 >= 75) {
							enemySpawnTimer01 = 0.75f;
					}
				}
				
				
				
				if (playerScore >= 30 && playerScore < 40) {
					
					int randomEnemies5 = Random.Range(0, 6);
					
					Instantiate(enemiesToSpawn [randomEnemies5], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					
					if (enemySpawnTimer02 >= 1f) {
							enemySpawnTimer02 -= .005f;
					}
					
					int randomExtraSpeed5 = Random.Range(0, 100);
					
					if (randomExtraSpeed5 >= 73) {
							enemySpawnTimer01 = 0.75f;
					}
				
				}
				
				if (playerScore >= 40 && playerScore < 50) {
					
					int randomEnemies6 = Random.Range(0, 7);
					
					Instantiate(enemiesToSpawn [randomEnemies6], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					
					if (enemySpawnTimer02 >= 1f) {
						enemySpawnTimer02 -= .005f;
					}
					
					int randomExtraSpeed6 = Random.Range(0, 100);
					
					if (randomExtraSpeed6 >= 70) {
						enemySpawnTimer01 = 0.75f;
					}
				}
				
				if (playerScore >= 50) {
					
					int randomEnemies7 = Random.Range(0, enemiesToSpawn.Length);
					
					Instantiate(enemiesToSpawn [randomEnemies7], spawnLocation.transform.position, Quaternion.identity);
					ChooseSpawn();
					enemySpawnTimer01 = 0f;
					
					if (enemySpawnTimer02 >= 1f) {
						enemySpawnTimer02 -= .005f;
					}
					
					int randomExtraSpeed7 = Random.Range(0, 100);
					
					if (randomExtraSpeed7 >= 65) {
						enemySpawnTimer01 = 0.75f;
					}
				}
			}
			
			// Lets other scripts request an extra achievement pass; AchievementCheck clears the
			// flag.
			if(doubleCheck) {
				AchievementCheck();
			}
		}
		
		// Refreshed every frame, in and out of a round, so a new best saved by RoundEnd shows at
		// once.
		playerHighScoreText.text = SaveManager.bestScore.ToString();
		
		if (backToMainCheck) {
			// Returning to the menu cancels the post-round sequence and hides all round UI.
			timedButtons1 = false;
			timedButtons = 0f;
			
			// Setting collided triggers RoundEnd on the next Update if the round is still running.
			collided = true;
				
			highScoreVisible.gameObject.SetActive (false);
			scoreVisible.gameObject.SetActive (false);
						
			backButton.gameObject.SetActive (false);
			replayButton.gameObject.SetActive (false);
			
			backToMainCheck = false;
			GUIManager.backFromTheGame = true;
		}
		
		if (slowMusic) {
			// Pitch drops by 0.02 per frame, not per second, so from 1.0 the music stops after
			// about 50 frames and the fade time depends on frame rate.
			if( GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch >= 0.02) {
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.02f;
			}
			else {
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().Stop();
				slowMusic = false;
			}
		}
	}
	
	/// <summary>
	/// Ends a round: stops the contraction and temporary pulses, starts the music fade and the
	/// post-round sequence in Update, stops gameplay, clears the score bar and zones and destroys
	/// every object tagged "Timer". It then stores a strictly higher score as the new best, submits
	/// the best score under "Highest Scores" and counts the game played.
	/// </summary>
	public void RoundEnd () {
	
		blackHoleContract = false;
		blackHoleTempExpand = false;
		blackHoleTempContract = false;
		playerSpinLeft = true;
		playerSpinRight = false;
		
		slowMusic = true;

		timedButtons1 = true;
		Cursor.visible = true;
		gameOn = false;
		scoreVisible.gameObject.SetActive (true);
		
		playerScoreBallValue = 0f;
		playerScoreBall.transform.localScale = new Vector3(playerScoreBallValue, playerScoreBall.transform.localScale.y, playerScoreBall.transform.localScale.z);
		
		pointZone1 = false;
		pointZone2 = false;
		pointZone3 = false;
		pointZone4 = false;
		
		GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Timer");
  					
  		for (var i=0; i<gameObjects.Length; i++) {	
  			  				
			Destroy (gameObjects[i]);
  		}
		
		if(playerScore > SaveManager.bestScore) {
			SaveManager.bestScore = playerScore;
			SaveManager.SaveData();
		}
		
		UM_GameServiceManager.Instance.SubmitScore("Highest Scores", SaveManager.bestScore);
		
		SaveManager.gamesPlayed += 1;
		SaveManager.SaveData();
	}
	
	/// <summary>
	/// Starts a round from either the Go button or fromMain2. When firstRunGP is set it only marks
	/// PlayerScript.firstRun and spawns no player; otherwise a new player appears at the origin. It
	/// starts the contraction, restores timers, zones, spin, music and UI, clears the round's flags
	/// and score, picks a spawn point, recenters the camera and sets gameOn last, so a call from
	/// Update plays gameplay in that same frame.
	/// </summary>
	public void RoundReset() {
	
		if(firstRunGP) {
			PlayerScript.firstRun = true;
			firstRunGP = false;
		}
		else {
			PlayerScript.firstRun = false;
			Instantiate (player, new Vector3 (0, 0, 0), Quaternion.identity);
		}
		
		blackHoleExpand = false;
		blackHoleTempExpand = false;
		blackHoleTempContract = false;
		blackHoleContract = true;
		AudioManager.Instance.PlayContract();
		
		playerScoreBallValue = 0f;
		playerScoreBall.transform.localScale = new Vector3(playerScoreBallValue, playerScoreBall.transform.localScale.y, playerScoreBall.transform.localScale.z);
		
		// Interval back to 2.25 seconds and elapsed time to 1, so the first enemy comes 1.25
		// seconds into the round.
		enemySpawnTimer02 = 2.25f;
		enemySpawnTimer01 = 1f;
		
		pointZone1 = false;
		pointZone2 = false;
		pointZone3 = false;
		pointZone4 = false;
		
		playerSpinLeft = true;
		playerSpinRight = false;
		
		slowMusic = false;
		
		GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1f;
		
		if(SaveManager.musicEnabled == 1) {
			GameMusicPlayer.gameObject.GetComponent<AudioSource>().Play();
		}
		
		highScoreVisible.gameObject.SetActive (false);
		scoreVisible.gameObject.SetActive (false);
		backButton.gameObject.SetActive (false);
		replayButton.gameObject.SetActive (false);
		
		// Rearms RoundEnd and, with collided cleared below, keeps a collision flag from the last
		// round from ending this one at once.
		doItOnce = true;
		
		doubleCheck = false;
		
		playerScore = 0;
		
		goButtonActivated = false;
		
		collided = false;
		
		ChooseSpawn();
		
		if(SaveManager.musicEnabled == 1) {
			GameMusicPlayer.gameObject.GetComponent<AudioSource>().Play();
		}
		
		mainCamera.transform.position = new Vector3(0f, 0f,mainCamera.transform.position.z);
		
		Cursor.visible = false;
		
		gameOn = true;
	}
	
	/// <summary>
	/// Requests each achievement from 5 to 75 points in steps of 5 once the score reaches it; a
	/// first call at score 12 requests both 5 and 10. The achieveCheck flags limit each request to
	/// one per component lifetime, since RoundReset does not clear them.
	/// </summary>
	public void AchievementCheck() {
		if(playerScore >= 5 && !achieveCheck01) {
			UM_GameServiceManager.instance.UnlockAchievement("5 Points!");
			
			achieveCheck01 = true;
		}
		
		if(playerScore >= 10 && !achieveCheck02) {
			UM_GameServiceManager.instance.UnlockAchievement("10 Points!");
			
			achieveCheck02 = true;
		}
				
		if(playerScore >= 15 && !achieveCheck03) {
			UM_GameServiceManager.instance.UnlockAchievement("15 Points!");
			
			achieveCheck03 = true;
		}
		
		if(playerScore >= 20 && !achieveCheck04) {
			UM_GameServiceManager.instance.UnlockAchievement("20 Points!");
			
			achieveCheck04 = true;
		}
		
		if(playerScore >= 25 && !achieveCheck05) {
			UM_GameServiceManager.instance.UnlockAchievement("25 Points!");
			
			achieveCheck05 = true;
		}
		
		if(playerScore >= 30 && !achieveCheck06) {
			UM_GameServiceManager.instance.UnlockAchievement("30 Points!");
			
			achieveCheck06 = true;
		}
		
		if(playerScore >= 35 && !achieveCheck07) {
			UM_GameServiceManager.instance.UnlockAchievement("35 Points!");
			
			achieveCheck07 = true;
		}
		
		if(playerScore >= 40 && !achieveCheck08) {
			UM_GameServiceManager.instance.UnlockAchievement("40 Points!");
			
			achieveCheck08 = true;
		}
		
		if(playerScore >= 45 && !achieveCheck09) {
			UM_GameServiceManager.instance.UnlockAchievement("45 Points!");
			
			achieveCheck09 = true;
		}
		
		if(playerScore >= 50 && !achieveCheck10) {
			UM_GameServiceManager.instance.UnlockAchievement("50 Points!");
			
			achieveCheck10 = true;
		}
		
		if(playerScore >= 55 && !achieveCheck11) {
			UM_GameServiceManager.instance.UnlockAchievement("55 Points!");
			
			achieveCheck11 = true;
		}
		
		if(playerScore >= 60 && !achieveCheck12) {
			UM_GameServiceManager.instance.UnlockAchievement("60 Points!");
			
			achieveCheck12 = true;
		}
		
		if(playerScore >= 65 && !achieveCheck13) {
			UM_GameServiceManager.instance.UnlockAchievement("65 Points!");
			
			achieveCheck13 = true;
		}
		
		if(playerScore >= 70 && !achieveCheck14) {
			UM_GameServiceManager.instance.UnlockAchievement("70 Points!");
			
			achieveCheck14 = true;
		}
		
		if(playerScore >= 75 && !achieveCheck15) {
			UM_GameServiceManager.instance.UnlockAchievement("75 Points!");
			
			achieveCheck15 = true;
		}
		
		doubleCheck = false;
	}
}
