using UnityEngine;

// Turns the first touch into click and release events for the button on this object
public class ButtonHandler : MonoBehaviour{
	public event System.EventHandler buttonClickEvent;
	public event System.EventHandler buttonReleaseEvent;
	public event System.EventHandler buttonReleaseNotHitEvent;
	// the touch began on this button
	private bool isPressed;
	
	void Update(){
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			bool isOnButton = RaycastManager.didHit && RaycastManager.hitObject == gameObject;
			if(touch.phase == TouchPhase.Began){
				// touch begins on the button
				isPressed = isOnButton;
				if(isOnButton && buttonClickEvent != null){
					buttonClickEvent(this, System.EventArgs.Empty);
				}
			}
			else if(touch.phase == TouchPhase.Ended){
				if(isOnButton){
					// released where it began
					if(isPressed && buttonReleaseEvent != null){
						buttonReleaseEvent(this, System.EventArgs.Empty);
					}
					// released on the button, wherever it began
					if(buttonReleaseNotHitEvent != null){
						buttonReleaseNotHitEvent(this, System.EventArgs.Empty);
					}
				}
				isPressed = false;
			}
		}
	}
}
