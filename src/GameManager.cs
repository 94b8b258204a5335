using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

// GameManager
// This script has to be attached to the game object of the game manager inside a scene
// The GameManager is a singleton. The singleton instance is accessed by GameManager.Instance
public class GameManager : MonoBehaviour {

	// in game logo object
	public GameObject tutorialWind;
	public GameObject tutorialWave;

	// gun controller object
	public GunController gunController;

	// level stats
	public LevelStats levelStats;

	// gun stats
	public GunStats gunStats;
	
	// chapter stats
	public ChapterStats chapterStats;
	
	// menu wave counter
	public tk2dTextMesh menuWaveCounter;
	public tk2dSprite menuWaveZoom;
	
	// frame
	public GameObject frameObject;
	
	// menu currenccy manager
	public CurrencyManager currencyManager;
	
	// menu buttons
	public ButtonPlayLevel				playMenu;
	public MissionMenu					missionMenu;
	public ButtonPlayChapter[] 			chapterButtons;
	public ButtonMissionSelect[] 		missionButtons;
	public GameObject[] 				stars;
	public GameObject[] 				waveStars;
	
	// money screens
	public tk2dTextMesh					moneyText;
	public tk2dTextMesh					moneyText2;
	public tk2dTextMesh					moneyEarnt;
	public tk2dTextMesh					moneyEarnt2;
	
	// victory screen stars
	public tk2dTextMesh					timeText;
	public tk2dTextMesh					waveTimeText;
	
	
	// screen objects
	public GameObject 							gameScreen;
	public GameObject 							loseScreen;
	public GameObject 							loseWeaponScreen;
	public GameObject 							loseRetryScreen;
	public GameObject 							winScreen;
	public GameObject 							loseWaveScreen;
	public GameObject 							winWaveScreen;
	public GameObject 							gunStore;
	public GameObject 							iapScreen;
	public GameObject 							mainMenu;
	public ChapterComplete						chapterComplete;
	public tk2dSprite 							loseGunSprite;
	public tk2dTextMesh							loseGunName;
	
	// level start time
	private double								startOfLevelTime;
	
	// pause game
	public bool isPaused;
	
	// accelerometer
	public bool isAccelermoter;
	
	// games counters
	public static bool isWaveLevel = true;
	
	public bool hasPlayedScream;
	
	public static bool isLoadingLevel;
	
	public static int retryTimes;
	
	// has finished level bool
	public static bool hasFinishedLevel;
	
	public static bool isReplayingLevel;
	
	// advert count
	int advertCount;
	
	// singleton game manager instance
	private static GameManager instance;

	// get game manager singleton instance
	public static GameManager Instance {
		// Returns null until some GameManager has run Awake; the getter only prints a message, so
		// callers that run earlier get null.
		get {
			if (instance == null) {
				print ("Assign Game Manager");
			}
			// return the instance
			return instance;
		}
	}

	// Method 'Awake'
	// executes before the game started (used for initialization)
	void Awake() {
		// set singleton
		instance = this;
		
		// mobility
		if(PlayerPrefs.GetInt("AccelermoterEnabled", 1) == 1)
		{
			// enable accel
			isAccelermoter = true;
		}
		else
		{
			// disable accel
			isAccelermoter = false;
		}
	}
	
	// Method 'Start'
	// executes when the game is started (used for setting variables)
	void Start() {
		// set music
		AudioManager.audioManager.PlayMusic(0);
	}

	// Method 'Update'
	// executes every frame (used for updating)
	void Update() {

	}

	// Method 'LoadLevel'
	// used to assign level id to save file
	public void LoadLevel() {
		// save game stats
		GameStats.SaveGame();
		
		// scream not played
		hasPlayedScream = false;
		
		// not finished level
		hasFinishedLevel = false;
		
		// wave level
		isWaveLevel = levelStats.isWaveLevel[LevelConstant.levelID];
		
		// Only level ID 24 shows the wind tutorial marker. Every other level hides it, so it never
		// carries over from the previous level.
		if(LevelConstant.levelID == 24)
		{
			// activate marker
			tutorialWind.SetActive(true);
		}
		else
		{
			// deactive marker
			tutorialWind.SetActive(false);
		}
		
		// Only level ID 17 shows the wave tutorial marker, and it is hidden on every other level.
		if(LevelConstant.levelID == 17)
		{
			// activate marker
			tutorialWave.SetActive(true);
		}
		else
		{
			// deactive marker
			tutorialWave.SetActive(false);
		}
		
		
		// start of level time
		startOfLevelTime = Time.time;
		
		// set active the wave level counters
		menuWaveCounter.transform.parent.gameObject.SetActive(isWaveLevel);
		// The zoom button's parent is shown on every level, but the wave counter only on wave
		// levels.
		menuWaveZoom.transform.parent.gameObject.SetActive(true);
		
		// if wave level, switch of frame
		frameObject.gameObject.SetActive(!isWaveLevel);
	}
	
	// method 'PlayGame'
	// unpauses the game
	public void PlayGame(bool shouldStart) {
		// unpause game
		isPaused = false;

		// unpause all enemy ai
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Every object tagged "Enemy" must carry an EnemyBehaviorController, or GetComponent
		// returns null and the call throws. The walk animation is replayed only when shouldStart
		// is true, so resuming with false leaves the animations PauseGame stopped.
		for(int i=0; i<enemies.Length; i++) {
			// set pause value of enemy
			enemies[i].GetComponent<EnemyBehaviorController>().IsPaused = false;
			
			// play a enemy animation
			if(shouldStart)
			{
				// play enemies walking animation
				enemies[i].GetComponent<EnemyBehaviorController>().enemyAnimation.Play();
			}
		}
	}
	
	// method 'PauseGame'
	// pauses the game
	public void PauseGame() {
		// pause game
		isPaused = true;

		// pause all enemy ai
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		// Stopping the animation here is only undone by PlayGame(true).
		for(int i=0; i<enemies.Length; i++) {
			// set pause value of enemy
			enemies[i].GetComponent<EnemyBehaviorController>().IsPaused = true;
			
			// stop enemy animation
			enemies[i].GetComponent<EnemyBehaviorController>().enemyAnimation.Stop();
		}
	}
	
	// method 'AlertAllEnemies'
	// alerts all enemies
	public void AlertAllEnemies(bool isSilenced, EnemyBehaviorController enemyAlerted) {
		// not silenced or wave level
		if(!isSilenced && !isWaveLevel) {
			// find all enemies in scene
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			// Silenced shots and wave levels never alert anyone. A null enemyAlerted (a shot into
			// the ground or scenery) alerts every enemy; otherwise only enemies within the killed
			// enemy's alertRadius are alerted.
			for(int i=0; i<enemies.Length; i++) {
				
				// check for alert range
				bool isRanged = false;

				// if enemy has already alerted within range, do alert
				if(enemyAlerted == null || Vector3.Distance(enemyAlerted.transform.position, enemies[i].transform.position) < enemyAlerted.alertRadius || isRanged) {
					// Once the level has finished, soldiers, security, muggers and terrorists skip
					// Alert() but are still marked alerted. isRanged is reset for each enemy.
					EnemyBehaviorController enemyCh = enemies[i].GetComponent<EnemyBehaviorController>();

					// check if game has finished
					if(hasFinishedLevel) {
						// dont alert civilians on lose game
						isRanged = enemyCh.enemyType == EnemyBehaviorController.EnemyType.Soldier || enemyCh.enemyType == EnemyBehaviorController.EnemyType.Security || enemyCh.enemyType == EnemyBehaviorController.EnemyType.Mugger || enemyCh.enemyType == EnemyBehaviorController.EnemyType.Terrorist;
					}
					
					// if enemy hasnt alerted, alert
					if(!enemyCh.GetAlerted() && !isRanged) {
						// alert enemy
						enemyCh.Alert();
					}
					
					// set the alerted value to true to avoid continous alert
					enemyCh.SetAlerted(true);
				}
			}
		}
	}
	
	// method 'RemoveDecals'
	// removes all decls and bullet decals
	void RemoveDecals() {
		// Destroy is deferred to the end of the frame, so the decals are still found until then.
		GameObject[] decals = GameObject.FindGameObjectsWithTag("Decal");
		for(int i=0; i<decals.Length; i++) {
			Destroy(decals[i]);
		}
	}
	
	// method 'LoseGame'
	// method called when the player has died
	public void LoseGame() {
		// The static hasFinishedLevel flag makes LoseGame and WinGame fire once per level, and
		// whichever comes first wins. Only LoadLevel clears it.
		if(!hasFinishedLevel) {
			hasFinishedLevel = true;
		
			StartCoroutine(LoseGameDelayed());
		}
	}
	
	// method 'WinGame'
	// method called when the player has survived all enemies
	public void WinGame() {
		if(!hasFinishedLevel) {
			hasFinishedLevel = true;
		
			StartCoroutine(WinGameDelayed());
		}
	}
	
	// method 'LoseGameDelayed'
	// delay losegame()
	private IEnumerator LoseGameDelayed() {
		// During this delay the flag is already set, so a later WinGame or LoseGame call is
		// ignored.
		yield return new WaitForSeconds(1);
		
		AudioManager.audioManager.StopSound();
		
		// game has finished
		hasFinishedLevel = true;
		
		// remove all extra objects
		RemoveDecals();

		// set is dead to prevent shooting after death
		gunController.isDead = true;
		// reset gun
		gunController.ResetGun();
		
		// reset aim
		gunController.gunReticule.transform.position = Vector3.zero;
		//reset reticule
		gunController.gunReticule.transform.FindChild("Reticule").gameObject.SetActive(false);

		// set game screen not active
		gameScreen.SetActive(false);
		
		// Returns the camera to the origin and removes the zoom so the result screens are framed
		// normally.
		Camera.main.transform.position = new Vector3(0,0,0);
		Camera.main.GetComponent<tk2dCamera>().ZoomFactor = 1;

		// increase fails on each level
		chapterComplete.IncreaseFails(LevelConstant.levelID);

		// retryTimes is static, so it counts losses across levels and reloads. On the third
		// non-wave loss it resets to 0, and the special gun is offered if it is not owned; losses
		// one and two show the retry screen.
		if(!isWaveLevel) {
			// activate lose screen
			loseScreen.SetActive(true);
			
			// add number of lost reties
			retryTimes++;
			
			// every third time send to weapon screen to unlock
			if(retryTimes >= 3)
			{
				// reset retrytimes number
				retryTimes = 0;
				
				// if not own gun, deactivate and active rifles
				if(!gunStats.GetOwnGun(levelStats.specialToShow[LevelConstant.levelID]))
				{
					// deactive screen
					loseWeaponScreen.SetActive(true);
					loseRetryScreen.SetActive(false);
					
					// set gun to create gun
					loseGunSprite.SetSprite(gunStats.weaponSprites[levelStats.specialToShow[LevelConstant.levelID]]);
					loseGunName.text = "... " + gunStats.weaponNames[levelStats.specialToShow[LevelConstant.levelID]];
				}
				else
				{
					// reset not gun screen
					loseWeaponScreen.SetActive(false);
					loseRetryScreen.SetActive(true);
				}
			}
			else
			{
				// reset not gun screen
				loseWeaponScreen.SetActive(false);
				loseRetryScreen.SetActive(true);
			}
			
		} else {
			// activate wave lose screen
			loseWaveScreen.SetActive(true);
		}
		
		// log in analytics
		GoogleAnalytics.m_Instance.LogEvent("GamePlay", "FailedLevel", Application.loadedLevelName, (long)(Time.time - startOfLevelTime));

		// The analytics value is the whole seconds since LoadLevel, e.g. 83.7 s is logged as 83.
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.LoseMission);
		
		// increase the amount of failed sessions
		GameStats.missionFailed++;
	}
	
	// method 'WinGameDelayed'
	// delay wingame()
	private IEnumerator WinGameDelayed() {
		// wait a few seconds before win screen
		yield return new WaitForSeconds(2);
		
		AudioManager.audioManager.StopSound();
		
		// game has finished
		hasFinishedLevel = true;
		
		// increase mission completed
		GameStats.missionCompleted++;
		
		// remove all extra objects
		RemoveDecals();

		// set is dead to prevent shooting after death
		gunController.isDead = true;
		// reset gun
		gunController.ResetGun();
		
		// reset aim
		gunController.gunReticule.transform.position = Vector3.zero;
		//reset reticule
		gunController.gunReticule.transform.FindChild("Reticule").gameObject.SetActive(false);

		// set game screen not active
		gameScreen.SetActive(false);
		
		Camera.main.transform.position = new Vector3(0,0,0);
		Camera.main.GetComponent<tk2dCamera>().ZoomFactor = 1;
		
		// move on to next level
		int moneyEarn = 0;
		// When this stays false the replay reward below applies instead of the full win amount.
		bool didFinishFirst = false;
		
		// A missing key reads as 0, so a level with no saved play count pays the full
		// levelWinAmount.
		if(PlayerPrefs.GetInt("missionplay" + LevelConstant.levelID.ToString()) <= 0)
		{
			// money earn plus win amount
			int levelWinMoney = levelStats.levelWinAmount[LevelConstant.levelID];
			
			// save, additional for the first complete
			moneyEarn = levelWinMoney;
			// add currency
			currencyManager.AddCoins(levelWinMoney);
			
			didFinishFirst = true;
		}
		
		// log in analytics
		GoogleAnalytics.m_Instance.LogEvent("GamePlay", "CompletedLevel", Application.loadedLevelName, (long)(Time.time - startOfLevelTime));

		// check if won in time
		timeText.text = "Poor Effort :(";
		waveTimeText.text = "Poor Effort :(";
		
		// star count
		int starAmount = 1;
		// check for building fails
		if(chapterComplete.GetFails(LevelConstant.levelID) <= levelStats.levelFailsMax[LevelConstant.levelID])
		{
			// win in 2 lives
			timeText.text = "Good Job";
			// The second star needs total fails at or under levelFailsMax.
			waveTimeText.text = "Good Job";
			// plus 1 star
			starAmount++;
		}
		
		// now check for lives and for loses
		if(chapterComplete.GetFails(LevelConstant.levelID) <= levelStats.levelThreeFailsMax[LevelConstant.levelID] && gunController.GetMissedShots() <= levelStats.levelThreeStarMisses[LevelConstant.levelID])
		{
			// win in 1 lives and only with 1 miss
			timeText.text = "Flawless Victory!";
			// This star is checked on its own, so it can be earned without the previous one. The
			// text shows the last condition met.
			waveTimeText.text = "Flawless Victory!";
			// plus 1 star
			starAmount++;
		}
		
		// turn off all stars
		stars[0].SetActive(false);
		// All stars are hidden first so the timed reveal below starts from none.
		waveStars[0].SetActive(false);
		
		stars[1].SetActive(false);
		waveStars[1].SetActive(false);
		
		stars[2].SetActive(false);
		waveStars[2].SetActive(false);
		
		// save now
		missionButtons[LevelConstant.levelID - (LevelConstant.chapterID*6)].SetStars(starAmount);
		
		// if first level, complete guareding donkey
		if(LevelConstant.levelID == 0)
		{
			// complete achievement
			AchievementHandler.achivementHandler.CompleteAchievement(eAchievements.guardianAngel);
		}
		
		if(!didFinishFirst)
		{
			// money earn normal
			int moneyEarnValue = levelStats.levelWinAmount[LevelConstant.levelID];
			// A replay pays 5%, 10% or 20% of the win amount for 1, 2 or 3 stars, truncated by the
			// int cast. For example, 250 coins gives 12, 25 or 50.
			if(starAmount == 1)
			{
				// add the money star prize
				// 5%
				moneyEarn = (int)(moneyEarnValue*0.05f);
				// add currency
				currencyManager.AddCoins(moneyEarn);
			}
			else if(starAmount == 2)
			{
				// add the money star prize
				// 10%
				moneyEarn = (int)(moneyEarnValue*0.1f);
				// add currency
				currencyManager.AddCoins(moneyEarn);
			}
			else if(starAmount == 3)
			{
				// add the money star prize
				// 20%
				moneyEarn = (int)(moneyEarnValue*0.2f);
				// add currency
				currencyManager.AddCoins(moneyEarn);
			}
		}
		
		// set money mesh
		moneyText.text = currencyManager.GetCoins().ToString("n0");
		// "n0" groups thousands and drops decimals, using the current culture.
		moneyText2.text = currencyManager.GetCoins().ToString("n0");
		
		moneyEarnt.text = "Reward $" + moneyEarn.ToString("n0");
		moneyEarnt2.text = "Reward $" + moneyEarn.ToString("n0");
		
		// check if they may play the next unlocked chapter
		if(LevelConstant.levelID + 1 >= (LevelConstant.chapterID + 1)*6 || isReplayingLevel)
		{
			// show rating popup
			if(LevelConstant.chapterID == 0 && PlayerPrefs.GetInt("ShownRating", 0) == 0)
			{
				// no longer save rating
				PlayerPrefs.SetInt("ShownRating", 1);
				
				// rating popup
				AVRateMe.ShowRateMePopup(null);
				
				// save player prefs
				PlayerPrefs.Save();
			}
		
			// save chapter
			chapterStats.SetChapter();
		}
		
		if(!GameManager.isWaveLevel)
		{
			// activate win screen
			winScreen.SetActive(true);
		}
		else
		{
			// activate wave win
			winWaveScreen.SetActive(true);
		}
		
		// sound of win
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.CompleteMission);
		
		// slide down stars
		yield return new WaitForSeconds(0.5f);
		
		// Stars appear at half-second steps, and the first is always shown.
		stars[0].SetActive(true);
		waveStars[0].SetActive(true);
		
		// slide down 2nd star
		yield return new WaitForSeconds(0.5f);
		
		if(starAmount >= 2)
		{
			// set 2nd
			stars[1].SetActive(true);
			waveStars[1].SetActive(true);
		}
		else
		{
			stars[1].SetActive(false);
			waveStars[1].SetActive(false);
		}
		
		// slide down 3rd Star
		yield return new WaitForSeconds(0.5f);
		
		if(starAmount >= 3)
		{
			// set 3 old
			stars[2].SetActive(true);
			waveStars[2].SetActive(true);
		}
		else
		{
			stars[2].SetActive(false);
			waveStars[2].SetActive(false);
		}
		
		// show interstital chapter
		if(advertCount >= 2)
		{
			// advertCount lives on this instance. The first interstitial comes on the third win,
			// then on every second win, because the count restarts at 0 and is incremented to 1
			// right after.
			advertCount = 0;
			
			// show intersitial
			AVAdMobManager.Instance.ShowAbMobIntersitial();
		}
		
		advertCount++;
	}
}
