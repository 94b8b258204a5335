using UnityEngine;

// Fades the sprite on this object in, or out when isFadingOut, over fadeTime
public class FadeIn : MonoBehaviour{
	public bool destroyScript = true;
	public bool isFadingOut;
	public float fadeTime = 1f;
	private tk2dSprite sprite;
	private float startTime;
	
	void Start(){
		sprite = GetComponent<tk2dSprite>();
		startTime = Time.time;
	}
	
	void Update(){
		// alpha 0 to 1, or 1 to 0 when fading out
		float t = (Time.time - startTime) / fadeTime;
		float alpha = Mathf.Lerp(0f, 1f, t);
		if(isFadingOut){
			alpha = 1f - alpha;
		}
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
		// remove the script once faded
		if(t >= 1f && destroyScript){
			Destroy(this);
		}
	}
}
