using UnityEngine;

public class WaveCharacterScale : MonoBehaviour {

	
		// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Heights from -10 to 10 map to 0 to 1, so y=0 gives 0.5 and scale 0.3.
		float percent = MathLibary.ValueBetweenRange(-10,10,transform.position.y);
		float scale = Mathf.Lerp(.2f,.4f,percent);
		transform.localScale = new Vector3(scale,scale,scale);
		
	}
}
