using UnityEngine;

// character script
public class GunFly : MonoBehaviour {
	public Transform characterObject;
	public tk2dSprite gunSprite;
	public string gunSpriteName;
	
	// timings
	private double lastTime;
	private double lastTime2;
	/// <summary>
	/// The gun flies for 0.75 s, fades for 2 s, then destroys itself.
	/// </summary>
	private float moveTime = 0.75f;
	
	// targets and origins
	private Vector3 flyTarget;
	private Vector3 originalPos;
	private float rotateRand;
	
	// Use this for initialization
	void Start () {
		// parent to character object
		transform.parent = characterObject;
		
		// set position to 0
		transform.localPosition = new Vector3(0,0,0);
	
		// set gun sprite
		gunSprite.SetSprite(gunSpriteName);
	
		// orignal position
		originalPos = transform.localPosition;
	
		// set last time
		lastTime = Time.time;
		
		// flytarget
		flyTarget = transform.localPosition + new Vector3(Random.Range(-5, 5),-0.5f,0);
		// The integer Random.Range above gives a whole x offset from -5 to 4, and this picks the
		// spin rate and direction.
		rotateRand = Random.Range(-1f,1f);
	}
	
	// Update is called once per frame
	void Update () {
		// floating in air like a bird and a plane
		float divTime = (float)(Time.time - lastTime);
		
		// move
		if(Time.time - lastTime < moveTime)
		{
			// sin move time
			float floatNum = ((1 - (divTime/moveTime))*0.5f) + Mathf.Sin(divTime*4);
			
			// rotate around
			transform.RotateAround (Vector3.forward, rotateRand * Time.deltaTime);
		
			// set position
			transform.localPosition = new Vector3(Mathf.Lerp(originalPos.x, flyTarget.x, divTime/moveTime),floatNum*3,0);
			
			// Marks the last moving frame so the alpha fade starts from 1 there.
			lastTime2 = Time.time;
		}
		else if(Time.time - lastTime > moveTime && Time.time - lastTime <= moveTime + 2)
		{
			// colour over time, fadeout
			gunSprite.color = new Color(1,1,1,1-((float)(Time.time - lastTime2)/2));
		}
		else if(Time.time - lastTime > moveTime + 2)
		{
			// remove itself
			DestroyImmediate(gameObject);
		}
	}
}
