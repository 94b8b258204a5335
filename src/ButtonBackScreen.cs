/*
 * Goes back one menu when its button is released, or when Escape is pressed while no level is
 * loading. The static lastMenu list is a stack shared with the buttons that open screens, which
 * push the screen they leave onto it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonBackScreen : MonoBehaviour
{
	public GameObject transition;
	public ButtonHandler buttonHandler;
	public static List<GameObject> lastMenu = new List<GameObject>();
	public GameObject ownGameObjectClose;
	public bool useTransition = true;
	
	void Start()
	{
		buttonHandler.buttonReleaseEvent += OpenObject;	
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !GameManager.isLoadingLevel){
			OpenObject(null,System.EventArgs.Empty);
		}
	}
	
	void OpenObject(object sender, System.EventArgs e)
	{
		if(useTransition){
			transition.SetActive(false);
			transition.SetActive(true);
		}
		AudioManager.audioManager.PlaySound(AudioManager.AudioSound.ButtonPress);	
		if(lastMenu.Count > 0){
			// Pop: show the newest stored screen and then remove it. With an empty stack, the main
			// menu is shown instead.
			lastMenu[lastMenu.Count-1].SetActive(true);
			lastMenu.RemoveAt(lastMenu.Count-1);
		}
		else{
			GameManager.Instance.mainMenu.SetActive(true);
		}
		ownGameObjectClose.SetActive(false);
	}
}
