using UnityEngine;

public class PlayParticle : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		// Restarts the particle effect each time the object is enabled.
		particleSystem.Play();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
