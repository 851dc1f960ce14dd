/*
 * Scales a sprite to the main orthographic camera's view, once at start and again every physics
 * step when ExecuteOnUpdate is set.
 */
using UnityEngine;
 
[RequireComponent (typeof (SpriteRenderer))]
public class AutoStretchSprite : MonoBehaviour {

	public bool KeepAspectRatio = true;
	public bool ExecuteOnUpdate = true;

	// Use this for initialization
	void Start () {
		Resize(KeepAspectRatio);
	}

	void FixedUpdate(){
		if(ExecuteOnUpdate){
			Resize (KeepAspectRatio);
		}
	}

	void Resize(bool keepAspect = false){
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		transform.localScale = new Vector3(1,1,1);
		float width = sr.sprite.bounds.size.x;
		float height = sr.sprite.bounds.size.y; 
		// With orthographicSize 5 on a 1920×1080 screen, the view is 10 units high and 10 / 1080 ×
		// 1920 ≈ 17.78 units wide.
		float worldScreenHeight = Camera.main.orthographicSize * 2f;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		Vector3 scale = new Vector3(1,1,1);

		if(keepAspect){
			// Taking the larger of the two ratios makes the sprite cover the whole view: a 10×10
			// sprite gets a scale of 1.778 on both axes, so its top and bottom are cropped.
			if(worldScreenWidth / width > worldScreenHeight / height){
				scale.x = worldScreenWidth / width;
				scale.y = scale.x;
			}
			else{
				scale.y = worldScreenHeight / height;
				scale.x = scale.y;
			}
		}
		else{
			scale.x = worldScreenWidth / width;
			scale.y = worldScreenHeight / height;
		}
		transform.localScale = scale;
	}
} 
