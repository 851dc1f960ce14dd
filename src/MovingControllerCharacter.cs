/*
 * Moves a character horizontally at its data speed and repeats a movement sound while it is in the
 * Moving state. AI controllers call Move every frame, and PlayMove or PlayMove2 when walking
 * starts.
 */
using UnityEngine;
using DG.Tweening;

public class MovingControllerCharacter : CharaterAbility
{
    public float TimeToPlayAudio;
    protected float _time;
	protected Transform _transform;
   
    [HideInInspector] public float Speed = 1;

    #region UNITY
    protected override void Start()
    {
        _transform = transform;
        base.Start();
    }

    protected virtual void Update()
    {
        if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Frozen)
        {
            return;
        }
        if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
        {
            if (_time < TimeToPlayAudio)
            {
                _time += Time.deltaTime;
            }
            else
            {
                PlayAbilityStartSfx();
                // Subtracting the interval keeps any overshoot. For example, with a 1 s interval
                // and 1.02 s elapsed, timing restarts from 0.02 s.
                _time -= TimeToPlayAudio;
            }
        }
    }

    #endregion

    public virtual void Move()
    {
        // Left-facing units move toward +x and others toward −x, at Speed units per second.
        if (Character.Data.Direction == CharacterData.MovingDirection.Left)
        {
            _transform.localPosition += Character.Data.Speed * Vector3.right * Time.deltaTime;
        }
        else
        {
            _transform.localPosition += Character.Data.Speed * Vector3.left * Time.deltaTime;
        }
    }
    public virtual void PlayMove()
    {
        _animation.PlayRun();
    }
    public virtual void PlayMove2()
    {
        GetComponent<AnimationBallonController>().PlayRun2();
    }
    public void Reset()
    {
        _time = 0;
    }

}
