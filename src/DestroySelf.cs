using UnityEngine;

public class DestroySelf : MonoBehaviour {

	public float destroyTime;

	// Use this for initialization
	void Start () {
		// destroyTime is in seconds; 0 destroys at the end of this frame.
		Destroy(gameObject,destroyTime);
	}

}
