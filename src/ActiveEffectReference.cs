/*
 * Shows the Spine skeleton's object, then hides it again after the duration Gamemanager reports
 * for its "aniamtion" animation.
 */
using UnityEngine;

public class ActiveEffectReference : MonoBehaviour {

    public Spine.Unity.SkeletonAnimation skeleton;
    
    public void SetActive(){
        skeleton.gameObject.SetActive(true);
        MEC.Timing.CallDelayed(Singleton<Gamemanager>.Instance.GetDurationAnimation("aniamtion", skeleton),()=>{
            skeleton.gameObject.SetActive(false);
        });
    }
}
