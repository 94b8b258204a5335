/*
 * On button release, plays the press sound and opens the rate-me popup, passing null.
 */
using UnityEngine;

public class ButtonRateGame : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	
	void Start(){
		buttonHandler.buttonReleaseEvent += RateGame;	
	}
	
	void RateGame(object sender, System.EventArgs e)
	{
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		AVRateMe.ShowRateMePopup(null);
	}
	
	void Update()
	{
	}
}
