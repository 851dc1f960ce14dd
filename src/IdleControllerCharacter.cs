/*
 * Adds a method for other controllers to play the idle animation.
 */
using UnityEngine;

public class IdleControllerCharacter : CharaterAbility
{
    #region UNITY
    // Use this for initialization
    protected virtual void Start()
    {
        base.Start();
    }
    #endregion
    public void PlayIdle()
    {
        _animation.Idle();
    }

}
