/*
 * Starts one level scene from a button and hides itself during Start. LoadLevel saves the game,
 * removes any object named "Level" and shows the load screen with isLoadingLevel set. It then
 * loads levelToLoad additively, swaps the game view for the play screen, and finally hides the
 * loader and the current screen.
 */
using UnityEngine;
using System.Collections;
using System;

public class ButtonPlayLevel : MonoBehaviour{
	public ButtonHandler buttonHandler;
	public GunStats gunStats;
	public LevelStats levelStats;
	public GameObject currentScreen;
	public GameObject loadScreenObject;
	public GameObject playScreen;
	public GameObject gameScreenObject;
	public GameObject cameraGameScreen;
	public string levelToLoad;
	public int levelID;
	public bool isDebugButton;
	
	void Start(){
		// Start runs only once, so the release handler stays subscribed while the object is
		// hidden.
		gameObject.SetActive(false);
		buttonHandler.buttonReleaseEvent += PlayLevel;
	}
	
	IEnumerator LoadLevel(){
		GameStats.SaveGame();
		GameObject levelG = GameObject.Find("Level");
		if(levelG != null){
			DestroyImmediate(levelG);
		}
		GameManager.isLoadingLevel = true;
		loadScreenObject.SetActive(true);
		yield return new WaitForSeconds(1f);
		LevelConstant.levelID = levelID;
		Application.LoadLevelAdditive (levelToLoad);
		Resources.UnloadUnusedAssets();
		GunController gunCon = GameObject.FindObjectOfType<GunController>();
		if(gunCon != null){
			gunCon.LoadedNextLevel();
		}
		gameScreenObject.SetActive(false);
		cameraGameScreen.SetActive(false);
		playScreen.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		loadScreenObject.SetActive(false);
		GameManager.isLoadingLevel = false;
		currentScreen.SetActive(false);
	}
	
	public void PlayLevel(object sender, System.EventArgs e){
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		StartCoroutine(LoadLevel());
	}
	
	void Update(){
	}
}
