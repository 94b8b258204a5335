/*
 * Restores store purchases on release, at most once every two seconds.
 */
using UnityEngine;

public class ButtonRestorePurchases : MonoBehaviour
{
	public ButtonHandler buttonHandler;
	private double lastTime;
	
	void Start()
	{
		// Backdated so that the first press passes the check.
		lastTime = Time.time - 100;
		buttonHandler.buttonReleaseNotHitEvent += Restore;
	}
	
	void Restore(object sender, System.EventArgs e)
	{
		if(Time.time - lastTime>2){
		lastTime = Time.time;
		AVInAppUnity.Instance.RestorePurchases();
		}
	}
}
