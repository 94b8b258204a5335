using UnityEngine;
using System.Collections;

// A mission's button in the mission menu, missionID is 0 to 5 within the current chapter
// The mission's best stars are saved under "missionplay" plus its levelID
public class ButtonMissionSelect : MonoBehaviour{
	public ButtonHandler buttonHandler;
	public MissionMenu missionMenu;
	public GameObject currentScreen;
	public GameObject loadScreenObject;
	public GameObject playScreen;
	public int missionID;
	string playerPrefsMission = "missionplay";
	
	void Start(){
		buttonHandler.buttonReleaseEvent += PlayMission;
	}
	
	// six missions per chapter
	int GetLevelID(){
		return LevelConstant.chapterID*6 + missionID;
	}
	
	// the saved best is only raised
	public void SetStars(int starAmount){
		int amount = PlayerPrefs.GetInt(playerPrefsMission + GetLevelID().ToString(), 0);
		if(starAmount > amount){
			PlayerPrefs.SetInt(playerPrefsMission + GetLevelID().ToString(), starAmount);
			PlayerPrefs.Save();
		}
	}
	
	public int GetStars(){
		return PlayerPrefs.GetInt(playerPrefsMission + GetLevelID().ToString());
	}
	
	IEnumerator LoadLevel(){
		GameStats.SaveGame();
		GameManager.isLoadingLevel = true;
		// remove the old level
		GameObject levelG = GameObject.Find("Level");
		if(levelG != null){
			DestroyImmediate(levelG);
		}
		loadScreenObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		LevelConstant.levelID = GetLevelID();
		// a mission already won is a replay
		GameManager.isReplayingLevel = GetStars() > 0;
		Application.LoadLevelAdditive(missionMenu.levelStats.levelSceneName[LevelConstant.levelID]);
		GunController gunCon = GameObject.FindObjectOfType<GunController>();
		if(gunCon != null){
			gunCon.LoadedNextLevel();
		}
		// show the briefing
		playScreen.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		loadScreenObject.SetActive(false);
		GameManager.isLoadingLevel = false;
		currentScreen.SetActive(false);
	}
	
	void PlayMission(object sender, System.EventArgs e){
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);
		StartCoroutine(LoadLevel());
	}
}
