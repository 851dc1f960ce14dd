/*
 * Holds a tower's attack for one attack-animation length, then returns it to idle and restores
 * normal animation speed.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using Spine.Unity;
using UnityEngine;

public class TowerAnimationController : MonoBehaviour {
    private SkeletonAnimation _animation;
    private const string AttackName = "Attack";
    private const string IdleName = "Idle";
    // Use this for initialization
    private Run Runable;
    void Start () {
        _animation = GetComponent<SkeletonAnimation>();
        // The duration is read once here; until Start runs it stays 1 second, and later
        // IncreaseTimeScale calls don't shorten the wait.
        TimeShowAniamtion = Gamemanager.Instance.GetDurationAnimation(AttackName, _animation);
    }

    private float TimeShowAniamtion = 1;

    public void EndlessAttack()
    {
        // CancelWith ends the coroutine once the tower object is gone.
        Timing.RunCoroutine(EndAttack().CancelWith(gameObject));
    }
    public IEnumerator<float> EndAttack()
    {
        yield return Timing.WaitForSeconds(TimeShowAniamtion);
        try
        {
            if(GetComponent<AnimationController>())
            {
                GetComponent<AnimationController>().Idle();
            
                _animation.timeScale = 1;
            
                Timing.KillCoroutines(gameObject);
            }
        }
        catch (System.Exception e)
        {
            Timing.KillCoroutines(gameObject);
            print(e.Message);
        }
    }

    public void IncreaseTimeScale(float newTimeScale)
    {
        _animation.timeScale = newTimeScale;
    }
}
