using UnityEngine;

public class WorldDepthObject : MonoBehaviour {

		private float depthAmount = .3f; //percentage thing when the yaxis is flipped to a negative version of the game object it gets set forward one, set to 3/10
	private float depthOffset = -8f; //How soon to start bringing objects forward?  
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Z follows height, so with y=10 z is 3+8=11 and higher objects sit further back.
		float z = transform.position.y * depthAmount - (depthOffset);
		// Runs in LateUpdate so depth uses the position after this frame's movement.
		transform.position = new Vector3(transform.position.x,transform.position.y,z); 
	}
}
