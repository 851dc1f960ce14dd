/*
 * Plays a chest's Spine open animation, then returns it to idle. The skeleton is cached in Start,
 * so PlayOpen and PlayIdle need Start to have run. MEC's Timing.CallDelayed schedules the switch
 * to idle after the open animation's length.
 */
using MEC;
using Spine.Unity;
using UnityEngine;

public class ChestAnimationController : MonoBehaviour
{
    public string Idle = "Idle";
    public string OpenAniamtion = "animation2";

    private SkeletonAnimation _skeleton;

    private void Start()
    {
        _skeleton = GetComponent<SkeletonAnimation>();
    }

    public void PlayOpen(bool IsLoop = false, float TimeScale = 1f)
    {
        _skeleton.loop    = IsLoop;
        _skeleton.timeScale = TimeScale;
        _skeleton.AnimationName = OpenAniamtion;
        // The delay comes from Gamemanager's duration for the open clip. The idle call uses its
        // defaults: no loop and time scale 1.
        Timing.CallDelayed(Singleton<Gamemanager>.Instance.GetDurationAnimation(OpenAniamtion, _skeleton), () => PlayIdle());
    }

    public void PlayIdle(bool IsLoop = false, float TimeScale = 1f)
    {
        _skeleton.loop = IsLoop;
        _skeleton.timeScale = TimeScale;
        _skeleton.AnimationName = Idle;
    }
}
