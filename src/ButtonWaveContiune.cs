/*
 * Sells a continue for a failed level. A release requests purchase entry 7, and its OnBought
 * callback clears this level's fail count and starts LoadLevel. LoadLevel reloads the scene for
 * LevelConstant.levelID and then hands the saved enemy counts to the new WaveSpawner, so the wave
 * resumes where it stopped.
 */
using UnityEngine;
using System.Collections;

public class ButtonWaveContiune : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	public ChapterComplete chapterComplete;
	public MissionMenu missionMenu;
	public GameObject currentScreen;
	public GameObject loadScreenObject;
	public GameObject gameScreenObject;
	public GameObject cameraGameScreen;
	
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += PlayLevel;	
		AVAppConstants.InAppPurchases[7].OnBought = ContiuneBought;
	}
	
	void ContiuneBought(){
		chapterComplete.ResetLevelFail(LevelConstant.levelID);
		GoogleAnalytics.m_Instance.LogEvent("IAPBuyContiuneSuccess", string.Empty, string.Empty, 0);
		StartCoroutine(LoadLevel());
	}
	
	IEnumerator LoadLevel()
	{
		// The counts are copied before the reload and are restored through ContiuneLevel once the
		// new WaveSpawner exists.
		int dead = WaveSpawner.enemiesDead;
		int spawn = WaveSpawner.enemiesSpawned;
		DestroyImmediate(GameObject.Find("Level"));
		GameManager.isLoadingLevel = true;
		loadScreenObject.SetActive(true);
		yield return new WaitForSeconds(1f);
		Resources.UnloadUnusedAssets();	
		Application.LoadLevelAdditive (missionMenu.levelStats.levelSceneName[LevelConstant.levelID]);
		GunController gunCon = GameObject.FindObjectOfType<GunController>();
		if(gunCon != null){
			gunCon.LoadedNextLevel();
		}
		yield return new WaitForSeconds(2f);
		gameScreenObject.SetActive(true);
		cameraGameScreen.SetActive(true);
		GameObject.FindObjectOfType<WaveSpawner>().ContiuneLevel(dead,spawn);
		yield return new WaitForSeconds(0.2f);
		loadScreenObject.SetActive(false);
		GameManager.isLoadingLevel = false;
		currentScreen.SetActive(false);
	}
	
	void PlayLevel(object sender, System.EventArgs e)
	{
		AudioManager.audioManager.StopSound();	
		AudioManager.audioManager.StopLevelSounds();	
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);
		// Bound again before each request, so entry 7's callback points to this instance when the
		// purchase completes.
		AVAppConstants.InAppPurchases[7].OnBought = ContiuneBought;
		AVInAppUnity.Instance.RequestPurchase(AVAppConstants.InAppPurchases[7]);
		GoogleAnalytics.m_Instance.LogEvent("IAPBuyContiuneClick", string.Empty, string.Empty, 0);
	}
	
	void Update()
	{
	}
}
