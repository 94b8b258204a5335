using UnityEngine;

// Casts the first touch into the scene once a frame, so buttons and the gun share one hit
public class RaycastManager : MonoBehaviour{
	public static bool didHit;
	public static GameObject hitObject;
	
	void Update(){
		// nothing hit until a touch finds something
		didHit = false;
		hitObject = null;
		if(Input.touchCount > 0){
			// ray from the camera through the first touch
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100f)){
				didHit = true;
				hitObject = hit.transform.gameObject;
			}
		}
	}
}
