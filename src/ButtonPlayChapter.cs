/*
 * Runs one chapter button: it shows the stars earned, locks the chapter until its requirements are
 * met, and starts the chapter's first level. The best star count is stored in PlayerPrefs under
 * "chapterplay" plus the chapter id. A release resets the fail counts and checks the requirements
 * in CanPlayChapter, which either shows a message or starts PlayLevel, a timed coroutine that
 * loads the level additively behind a load screen.
 */
using UnityEngine;
using System.Collections;

public class ButtonPlayChapter : MonoBehaviour{
	public GameObject transition;
	public ButtonHandler buttonHandler;
	public ChapterStats chapterStats;
	public GunStats gunStats;
	public GameObject playScreen;
	public ChapterComplete chapterComplete;
	public MissionMenu missionMenu;
	public GameObject gameObjectToOpen;
	public GameObject gunMenu;
	public GameObject gunStoreObject;
	public GameObject currentScreen;
	public GameObject loadScreenObject;
	public tk2dSprite lockObject;
	public tk2dSprite backButton;
	public int chapterID;
	public GameObject[] chapterStars;
	/// <summary>
	/// False until the first OnEnable, so the stars and the lock are refreshed only from the second
	/// enable on.
	/// </summary>
	private bool hasLoaded;
	/// <summary>
	/// Stars from the latest SetStars, even when that is lower than the saved best; ChapterComplete
	/// reads this value.
	/// </summary>
	public int lastStars;
	string playerPrefsChapter = "chapterplay";
	
	void Start(){
		buttonHandler.buttonReleaseNotHitEvent += PlayChapter;
	}
	
	/// <summary>
	/// Saves the new count and lights that many stars only when it beats the stored best. For
	/// example, stored 2 and new 3 saves 3 and lights stars 0 to 2, while new 1 leaves both
	/// unchanged. starAmount must not exceed chapterStars.Length.
	/// </summary>
	public void SetStars(int starAmount){
		int amount = PlayerPrefs.GetInt(playerPrefsChapter + chapterID.ToString(), 0);
		lastStars = starAmount;
		if(starAmount > amount){
			PlayerPrefs.SetInt(playerPrefsChapter + chapterID.ToString(), starAmount);
			PlayerPrefs.Save();
			for(int i=0;i<starAmount;i++){
				chapterStars[i].SetActive(true);
			}
		}
	}
	
	public int GetStars(){
		return PlayerPrefs.GetInt(playerPrefsChapter + chapterID.ToString());
	}
	
	void OnEnable(){
		if(hasLoaded){
			int stars = PlayerPrefs.GetInt(playerPrefsChapter + chapterID.ToString());
			for(int i=0;i<stars;i++){
				chapterStars[i].SetActive(true);
			}
			// A chapter with no stars is checked silently, which sets the lock from the previous
			// chapter's stars.
			if(stars <= 0){
				CanPlayChapter(false);
			}
			else{
				lockObject.gameObject.SetActive(false);
			}
		}
		hasLoaded = true;
	}
	
	void GoToGunStore(){
		transition.SetActive(false);
		transition.SetActive(true);
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		gunStoreObject.SetActive(true);
		ButtonBackScreen.lastMenu.Add(currentScreen);
		currentScreen.SetActive(false);
	}
	
	/// <summary>
	/// Stops at the first failed requirement, recorded in msgIndex: 4 means the previous chapter
	/// has no stars, 3 too few total stars, 1 the required gun is not owned, and 2 the equipped gun
	/// is unsilenced. The cheat flag overrides the result but not the lock sprite.
	/// </summary>
	bool CanPlayChapter(bool showMsg){
		bool canPlay = true;
		int msgIndex = 0;
		if(chapterID-1 >= 0){
			if(chapterStats.chapterButtons[chapterID-1].GetStars() <= 0){
				lockObject.gameObject.SetActive(true);
				canPlay = false;
				msgIndex = 4;
			}
			else{
				lockObject.gameObject.SetActive(false);
			}
		}
		int totalStars = 0;
		if(msgIndex == 0 && chapterStats.starRequirement[chapterID] != -1){
			// Sums the saved stars of chapters 0 to chapterID-1; a requirement of -1 means none.
			// For example, chapter 3 needing 5, with 2, 1 and 1 saved, totals 4 and fails with
			// message 3.
			for(int i=0;i<chapterID;i++){
				totalStars += PlayerPrefs.GetInt(playerPrefsChapter + i.ToString());
			}
			if(totalStars < chapterStats.starRequirement[chapterID]){
				canPlay = false;
				msgIndex = 3;
			}
		}
		// The weapon and silencer checks apply only while the equipped gun can be bought with
		// coins.
		if(msgIndex == 0 && chapterStats.weaponRequirement[chapterID] != -1 && gunStats.canBuyWithCoins[gunStats.GetEquippedGun()]){
			if(!gunStats.GetOwnGun(chapterStats.weaponRequirement[chapterID])){
				canPlay = false;
				msgIndex = 1;
			}
			else{
				if(showMsg && gunStats.GetEquippedGun() <= chapterStats.weaponRequirement[chapterID]){
					gunStats.SetEquippedGun(chapterStats.weaponRequirement[chapterID]);
				}
			}
		}
		if(msgIndex == 0 && chapterStats.silencerRequirement[chapterID] && gunStats.canBuyWithCoins[gunStats.GetEquippedGun()] && !gunStats.isSilenced[gunStats.GetEquippedGun()]){
			canPlay = false;
			msgIndex = 2;
		}
		if(CHEATS.allChaptersUnlocked){	
			canPlay = true;
		}
		if(showMsg){
			if(!canPlay){
				if(msgIndex == 1){
					AVMsgBox.Show ("Chapter Requirement","Dont Own " + gunStats.weaponNames[chapterStats.weaponRequirement[LevelConstant.chapterID]] + ". Go to Gun Store?", AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response) { 
						if ((int)response == 0)
							GoToGunStore();
						return;
					});
				}
				else if(msgIndex == 2){
					AVMsgBox.Show ("Chapter Requirement","You Need a Silenced Weapon", AVMsgBoxType.YES_NO, delegate(AVMsgBoxResponse response) { 
						if ((int)response == 0)
							GoToGunStore();
						return;
					});
				}
				else if(msgIndex == 3){
					AVMsgBox.Show ("Chapter Requirement","You Need " + chapterStats.starRequirement[LevelConstant.chapterID] + " Stars. You Only Have: " + totalStars + " Stars. Replay and Master Chapters to Earn More Stars");
				}
				else if(msgIndex == 4){
					AVMsgBox.Show ("Chapter Requirement","Complete Previous Chapter to Unlock");
				}
			}
		}
		return canPlay;
	}

	void PlayChapter(object sender, System.EventArgs e){
		chapterComplete.ResetFails();
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		LevelConstant.chapterID = chapterID;
		if(CanPlayChapter(true)){
			StartCoroutine(PlayLevel());
		}
	}
	
	void OpenMissionMenu(){
		gameObjectToOpen.SetActive(true);
		currentScreen.SetActive(false);
	}
	
	IEnumerator PlayLevel(){
		GameStats.SaveGame();
		AudioManager.audioManager.StopMusic();
		GameManager.isLoadingLevel = true;
		loadScreenObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		// Six levels per chapter, so chapter 2 starts at level 12. The additive load finishes in a
		// later frame, so the GunController lookup waits. isLoadingLevel stays true meanwhile,
		// which makes ButtonBackScreen ignore Escape.
		LevelConstant.levelID = chapterID*6;
		LevelConstant.chapterID = chapterID;
		Application.LoadLevelAdditive(missionMenu.levelStats.levelSceneName[LevelConstant.levelID]);
		GoogleAnalytics.Instance.LogPageView("PlayChapter" + chapterID.ToString());
		ButtonBackScreen.lastMenu.Add(playScreen);
		gunMenu.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		GunController gunCon = GameObject.FindObjectOfType<GunController>();
		if(gunCon != null){
			gunCon.LoadedNextLevel();
		}
		Camera.main.transform.position = new Vector3(0f,0f,0f);
		yield return new WaitForSeconds(0.25f);
		backButton.SetSprite("buttonNext");
		loadScreenObject.SetActive(false);
		GameManager.isLoadingLevel = false;
		currentScreen.SetActive(false);
	}
	
	void Update(){
	}
}
