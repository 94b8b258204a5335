using UnityEngine;

public class ButtonResumeGame : MonoBehaviour
{
	public GameObject transition;
	public ButtonHandler buttonHandler;
	public GameObject gameScreenObject;
	public GameObject cameraGameScreen;
	public GameObject ownGameObjectClose;
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += OpenObject;	
	}
	
	/// <summary>
	/// Enabling the pause screen pauses the game, hides the game view and recentres the main
	/// camera. OpenObject restores the view and resumes play.
	/// </summary>
	void OnEnable()
	{
		GameManager.Instance.PauseGame();
		gameScreenObject.SetActive(false);
		cameraGameScreen.SetActive(false);
		Camera.main.transform.position = new Vector3(0f,0f,0f);
	}
	
	void OnDisable()
	{
	}
	
	void OpenObject(object sender, System.EventArgs e)
	{
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		gameScreenObject.SetActive(true);
		cameraGameScreen.SetActive(true);
		// Gameplay resumes before this screen closes itself.
		GameManager.Instance.PlayGame(true);
		ownGameObjectClose.SetActive(false);
	}
	
	void Update()
	{
	}
}
