/*
 * Animation controller for a suicide unit: its "attack" plays the "Dead" animation and removes the
 * object once that animation ends.
 */
using MEC;
    using System;
using UnityEngine;

public class SuicideAnimationController : AnimationController
{
    private string _nameAttack = "Dead";
    private string _nameIdle = "Move";
    public bool IsStopMoving;
    public CoroutineHandle handle;
    public override void Attack()
    {
        _animation.AnimationName = _nameAttack;
         // The delayed destroy is stored in handle, so the pending removal can be cancelled
         // through MEC. Exceptions are swallowed in case the object is already gone.
         handle = Timing.CallDelayed(Gamemanager.Instance.GetDurationAnimation(_nameAttack,this), () => {
            try
            {
                Destroy(gameObject);
            }
            catch (System.Exception)
            {
            }
           
        });
    }
    public override void Idle()
    {
        _animation.AnimationName = _nameIdle;
    }
    /// <summary>
    /// Replaces the animation name that Idle plays, which is "Move" by default.
    /// </summary>
    public void ChangeNameIdle(string _newNameIdle)
    {
        _nameIdle = _newNameIdle;
    }
}
