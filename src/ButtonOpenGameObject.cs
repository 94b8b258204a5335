/*
 * Opens another screen on button release and pushes the screen it leaves onto
 * ButtonBackScreen.lastMenu, so the back button can return to it.
 */
using UnityEngine;

public class ButtonOpenGameObject : MonoBehaviour
{
	public GameObject transition;
	public ButtonHandler buttonHandler;
	public GameObject gameObjectToOpen;
	public bool closeSelf;
	public GameObject ownGameObjectClose;
	public bool useTransition = true;
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += OpenObject;	
	}
	
	public void OpenObject(object sender, System.EventArgs e)
	{
		if(useTransition){
			transition.SetActive(false);
			transition.SetActive(true);
		}
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		gameObjectToOpen.SetActive(true);
		// This push happens even when closeSelf is false, so every open adds one entry to the back
		// stack.
		ButtonBackScreen.lastMenu.Add(ownGameObjectClose);
		if(closeSelf){
			ownGameObjectClose.SetActive(false);
		}
	}
	
	void Update()
	{
	}
}
