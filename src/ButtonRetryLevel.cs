/*
 * Restarts the current level from scratch. It removes the "Level" object, reloads the scene for
 * LevelConstant.levelID additively, recentres the camera, zeroes the WaveSpawner counters and
 * shows the play screen. The load screen covers the whole reload.
 */
using UnityEngine;
using System.Collections;

public class ButtonRetryLevel : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	public MissionMenu missionMenu;
	public GameObject playScreen;
	public GameObject currentScreen;
	public GameObject loadScreenObject;
	public GameObject gameScreenObject;
	public GameObject cameraGameScreen;
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += RetryScene;
	}
	
	IEnumerator Retry()
	{
		// Destroyed at once rather than at the end of the frame, so the old level is gone before
		// the new copy loads into the same scene.
		DestroyImmediate(GameObject.Find("Level"));
		GameManager.isLoadingLevel = true;
		loadScreenObject.SetActive(true);
		Resources.UnloadUnusedAssets();	
		yield return new WaitForSeconds(1f);
		gameScreenObject.SetActive(false);
		cameraGameScreen.SetActive(false);
		Application.LoadLevelAdditive (missionMenu.levelStats.levelSceneName[LevelConstant.levelID]);
		GoogleAnalytics.m_Instance.LogEvent ("GamePlay", "RetryLevel", missionMenu.levelStats.levelSceneName[LevelConstant.levelID], 0);
		Camera.main.transform.position = new Vector3(0f,0f,0f);
		playScreen.SetActive(true);
		WaveSpawner.enemiesSpawned = 0;
		WaveSpawner.enemiesDead = 0;
		yield return new WaitForSeconds(0.2f);
		loadScreenObject.SetActive(false);
		GameManager.isLoadingLevel = false;
		currentScreen.SetActive(false);
	}
	
	void RetryScene(object sender, System.EventArgs e)
	{
		AudioManager.audioManager.StopSound();	
		AudioManager.audioManager.StopLevelSounds();	
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);
		StartCoroutine(Retry());
	}
	
	void Update()
	{
	}
}
