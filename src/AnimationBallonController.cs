/*
 * Adds two named Spine animations, Move2 and BangBall, to the base animation controller and
 * exposes its SkeletonAnimation; neither play method changes the loop flag.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class AnimationBallonController : AnimationController
{
    public string RuneName2 = "Move2";
    public string BangBall = "BangBall";
    public void PlayRun2()
    {
        _animation.AnimationName = RuneName2;
    }
    public void PlayBangBall()
    {
        _animation.AnimationName = BangBall;

    }
    public SkeletonAnimation Get_animation()
    {
        return _animation;
    }
}
