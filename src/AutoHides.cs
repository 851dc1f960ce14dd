/*
 * Shrinks an object's x scale toward 0 and destroys it once the scale reaches 0.01 or below,
 * rechecking every frame.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class AutoHides : MonoBehaviour {
	int count;
	float speed = 2;
	// Use this for initialization
	void Start () {
		count = transform.parent.childCount;
		Timing.RunCoroutine (OneOfTime ().CancelWith (this.gameObject));
	}

	IEnumerator<float> OneOfTime()
	{
		count = transform.parent.childCount;
		// While the parent has more than two children, the sibling at index 1 is shrunk instead of
		// this object, and this object is only shrunk once two children remain.
		if (count > 2) {
			yield return 0;
			// The Lerp factor is speed × deltaTime, so at 60 fps each frame removes about 3.3% of
			// the remaining width.
			transform.parent.GetChild (1).localScale = new Vector3 (Mathf.Lerp (transform.parent.GetChild (1).localScale.x, 0, (speed) * Time.deltaTime), 1, 1);
			if (transform.parent.GetChild (1).localScale.x <= 0.01f) {
				Destroy (transform.parent.GetChild (1).gameObject);
			}
			yield return 0;
			Timing.RunCoroutine (OneOfTime ().CancelWith (this.gameObject));
		} else {
			yield return 0;
			transform.localScale = new Vector3 (Mathf.Lerp (transform.localScale.x, 0, (speed) * Time.deltaTime), 1, 1);
			if (transform.localScale.x <= 0.01f) {
				Destroy (this.gameObject);
			} else {
				Timing.RunCoroutine (OneOfTime ().CancelWith (this.gameObject));
			}
		}
	}
}
