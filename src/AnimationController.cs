/*
 * Wraps a Spine SkeletonAnimation on the same GameObject and plays clips by setting its
 * AnimationName. Start builds two parallel arrays, clip names and clip durations, from the
 * skeleton data; the attack and death controllers search the name array and read the duration at
 * the same index to time their cycles.
 */
using System;
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    #region Fields

    public float[] AnimationDuration;

    public string[] AnimationName;

    public string[] AttackNameArray;

    public string AttackName = "Attack",IdleName = "Idle", RunName = "Move", JumpName, DeadName = "Dead",
        GetHurtName, FireName, DefenceName;

    protected Spine.Unity.SkeletonAnimation _animation;

    protected int _length;

    #endregion

    #region Properties
    #endregion

    #region Methods

    /// <summary>
    /// Durations are divided by timeScale so they are seconds of play at the current speed; a 1.2 s
    /// clip at timeScale 2 is stored as 0.6. The array size is fixed here from the clip count.
    /// </summary>
    void Start()
    {
        _animation = GetComponent<Spine.Unity.SkeletonAnimation>();

        _length = _animation.skeletonDataAsset.GetSkeletonData(true).animations.Items.Length;

        AnimationDuration = new float[_length];

        AnimationName = new string[_length];

        for (int i = 0; i < _length; i++)
        {
            AnimationDuration[i] = _animation.skeletonDataAsset.GetSkeletonData(true).animations.Items[i].duration / _animation.timeScale;
            AnimationName[i] = _animation.skeletonDataAsset.GetSkeletonData(true).animations.Items[i].name;

        }

    }

    /// <summary>
    /// Call after changing timeScale; it reuses the size taken in Start, so the skeleton's clip
    /// count must not have changed.
    /// </summary>
    public virtual void UpdateAnimationDuration()
    {
        for (int i = 0; i < _length; i++)
        {
            AnimationDuration[i] = _animation.skeletonDataAsset.GetSkeletonData(true).animations.Items[i].duration / _animation.timeScale;
            AnimationName[i] = _animation.skeletonDataAsset.GetSkeletonData(true).animations.Items[i].name;

        }
    }

    /// <summary>
    /// Picks a random variant when AttackNameArray is non-empty (integer Random.Range excludes the
    /// upper bound) and stores it in AttackName, so callers that look up AttackName afterwards get
    /// that variant's duration.
    /// </summary>
    public virtual void Attack()
    {

        IsLoop(false);
        if(AttackNameArray.Length != 0)
        {
            AttackName = AttackNameArray[UnityEngine.Random.Range(0, AttackNameArray.Length)];
        }

        _animation.AnimationName = AttackName;
    }
    public virtual void Idle()
    {

        IsLoop(true);
        _animation.AnimationName = IdleName;
    }

    public void PlayRun()
    {
        IsLoop(true);
        try
        {
            _animation.AnimationName = RunName;
            
        }
        catch (Exception)
        {

            
        }
        

    }

    public void PlayJump(bool isLoop = true)
    {
        IsLoop(isLoop);
        try
        {
            _animation.AnimationName = JumpName;
        }
        catch (Exception)
        {


        }


    }

    public void PlayDeath(bool isLoop = true)
    {
        IsLoop(isLoop);
        _animation.AnimationName = DeadName;
    }

    public void PlayNone()
    {
        _animation.AnimationName = "None";
    }

    public void GetHurt()
    {
        _animation.AnimationName = GetHurtName;
    }
    public void Fire()
    {
        _animation.AnimationName = FireName;
    }

    public void Defence(bool isLoop = true)
    {
        IsLoop(isLoop);
        _animation.AnimationName = DefenceName;
    }

    public void IsLoop(bool IsLoop)
    {
        _animation.loop = IsLoop;
    }
    public void PlayAnimationWithName(string _nameAnim)
    {
        _animation.AnimationName = _nameAnim;
    }
    public void PlayAnimationWithName(string _nameAnim, bool _isLoop)
    {
        _animation.AnimationName = _nameAnim;
        IsLoop(_isLoop);
    }
    #endregion
}
