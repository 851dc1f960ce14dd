/*
 * Each time the object is enabled, it waits TimeActiveEffect seconds and then deactivates itself,
 * optionally turning the view-card X button back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 
using MEC;

public class AutoDelayPlayHide : MonoBehaviour {

	/// <summary>
	/// This is not read here; AutoHideSpineEffect uses it as the delay before enabling this object.
	/// </summary>
	public float TimeDelayActiveEffect;
	public float TimeActiveEffect;
	public bool DisableXButton;

	void OnEnable(){
		Timing.RunCoroutine (Active ().CancelWith (this.gameObject));
	}

	IEnumerator<float> Active(){
		yield return Timing.WaitForSeconds (TimeActiveEffect);
		this.gameObject.SetActive(false);
		if (DisableXButton) { Singleton<GuiMenuController>.Instance.ViewCardController.TurnOnXButton (); }
	}
}
