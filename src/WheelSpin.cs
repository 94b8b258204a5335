using UnityEngine;

// Spins a vehicle wheel until the vehicle stops
public class WheelSpin : MonoBehaviour{
	public bool isWheelStopped;
	// radians a second
	public float spinSpeed = 10f;
	
	void Update(){
		// turn the wheel
		if(!isWheelStopped){
			transform.RotateAround(Vector3.forward, -spinSpeed * Time.deltaTime);
		}
	}
}
