/*
 * On button release, plays the press sound, saves the game stats and then replaces the current
 * scene with the one named by sceneName.
 */
using UnityEngine;

public class ButtonGoToScene : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	public string sceneName;
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += GoToScene;	
	}
	
	void GoToScene(object sender, System.EventArgs e)
	{
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		GameStats.SaveGame();
		Application.LoadLevel(sceneName);
	}
	
	void Update()
	{
	}
}
