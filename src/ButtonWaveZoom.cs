/*
 * Switches between a zoomed and a normal view on wave levels and forces the normal view on other
 * levels. OnEnable applies the layout for the current mode: camera zoom, gun aim limits, the
 * reticule, the fire buttons and the HUD button scale. A click flips the static isInZoomMode,
 * replays the transition and reapplies the layout by calling OnEnable.
 */
using UnityEngine;

public class ButtonWaveZoom : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	/// <summary>
	/// Static, so the chosen mode carries across levels and instances. It starts in zoom mode.
	/// </summary>
	public static bool isInZoomMode = true;
	public GameObject transition;
	public GameObject reticuleObject;
	public GameObject zoomButton;
	public GameObject fireButton;
	public tk2dCamera mainCamera;
	public GunController gunController;
	public GameObject enemiesRemaining;
	public GameObject pauseButton;
	public GameObject fireLeftButton, fireRightButton, switchButton;
	public GameObject tutorialButton;
	
	void Start()
	{
		buttonHandler.buttonClickEvent += OpenObject;	
	}
	
	void OnEnable(){
		// Indexed by the current level, so LevelConstant.levelID must be set before this object is
		// enabled.
		bool isWaveLevel = gunController.levelStats.isWaveLevel[LevelConstant.levelID];
		if(isWaveLevel){
			if(!isInZoomMode || !isWaveLevel){
				reticuleObject.SetActive(true);
				mainCamera.ZoomFactor = 1f;
				gunController.maxWidth = 7f;
				gunController.maxHeight = 9f;
				// Fire and switch buttons come back only when accelerometer control is off.
				if(!GameManager.Instance.isAccelermoter){
					fireButton.SetActive(true);
					switchButton.SetActive(true);
				}
				zoomButton.transform.localScale = new Vector3(1f,1f,1f);
				pauseButton.transform.localScale = new Vector3(1f,1f,1f);
				enemiesRemaining.transform.localScale = new Vector3(1f,1f,1f);
				switchButton.transform.localScale = new Vector3(1f,1f,1f);
				fireLeftButton.transform.localScale = new Vector3(1f,1f,1f);
				fireRightButton.transform.localScale = new Vector3(1f,1f,1f);
				tutorialButton.transform.localScale = new Vector3(1f,1f,1f);
			}
			else{
				reticuleObject.SetActive(false);
				// Zoom mode uses a 0.75 zoom factor, a horizontally centred camera, a hidden and
				// reset reticule, zero horizontal aim range and HUD buttons scaled by 1.35.
				mainCamera.ZoomFactor = 0.75f;
				gunController.maxWidth = 0f;
				gunController.maxHeight = 6f;
				fireButton.SetActive(false);
				switchButton.SetActive(false);
				mainCamera.transform.position = new Vector3(0f,mainCamera.transform.position.y,mainCamera.transform.position.z);
				gunController.ResetReticulePos();
				float mult = 1.35f;
				zoomButton.transform.localScale = new Vector3(mult,mult,mult);
				pauseButton.transform.localScale = new Vector3(mult,mult,mult);
				enemiesRemaining.transform.localScale = new Vector3(mult,mult,mult);
				switchButton.transform.localScale = new Vector3(mult,mult,mult);
				fireLeftButton.transform.localScale = new Vector3(mult,mult,mult);
				fireRightButton.transform.localScale = new Vector3(mult,mult,mult);
				tutorialButton.transform.localScale = new Vector3(mult,mult,mult);
			}
		}
		else{
			reticuleObject.SetActive(true);
			gunController.maxWidth = 7f;
			// Non-wave levels aim up to a height of 5.5 instead of 9 and hide this button's
			// parent, so zoom cannot be toggled there.
			gunController.maxHeight = 5.5f;
			mainCamera.ZoomFactor = 1f;
			transform.parent.gameObject.SetActive(false);
			if(!GameManager.Instance.isAccelermoter){
				fireButton.SetActive(true);
				switchButton.SetActive(true);
			}
			zoomButton.transform.localScale = new Vector3(1f,1f,1f);
			pauseButton.transform.localScale = new Vector3(1f,1f,1f);
			enemiesRemaining.transform.localScale = new Vector3(1f,1f,1f);
			switchButton.transform.localScale = new Vector3(1f,1f,1f);
			fireLeftButton.transform.localScale = new Vector3(1f,1f,1f);
			fireRightButton.transform.localScale = new Vector3(1f,1f,1f);
		}
	}
	
	void OpenObject(object sender, System.EventArgs e)
	{
		isInZoomMode = !isInZoomMode;
		tutorialButton.SetActive(false);
		transition.SetActive(false);
		transition.SetActive(true);
		OnEnable();
	}
	
	void Update()
	{
	}
}
