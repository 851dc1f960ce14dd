/*
 * When enabled, plays out the Spine skeleton's first animation, then hides itself, and it can also
 * chain a follow-up effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class AutoHideSpineEffect : MonoBehaviour {
    float TimeEffectActive;
    public GameObject NextEffect;
    void OnEnable(){
        // The first animation's length is divided by timeScale: a 1.2 second clip at timeScale 2
        // hides the object after 0.6 seconds. The skeleton data needs at least one animation.
        TimeEffectActive = GetComponent<Spine.Unity.SkeletonAnimation>().skeletonDataAsset.GetSkeletonData(true).Animations.Items[0].Duration / GetComponent<Spine.Unity.SkeletonAnimation>().timeScale;

        Timing.RunCoroutine(Active().CancelWith(this.gameObject));

        if(NextEffect != null)
        {
            // NextEffect must carry an AutoDelayPlayHide, whose TimeDelayActiveEffect sets the
            // delay before it is enabled.
            Timing.CallDelayed(NextEffect.GetComponent<AutoDelayPlayHide>().TimeDelayActiveEffect, () =>
            {
               NextEffect.SetActive(true);
            });
        }
              
    }
    IEnumerator<float> Active(){ 
        yield return Timing.WaitForSeconds(TimeEffectActive);
        this.gameObject.SetActive(false); 
    }
}
