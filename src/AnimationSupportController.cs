/*
 * Adds a BootHeart buff animation to the base animation controller and exposes its
 * SkeletonAnimation to other components.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class AnimationSupportController : AnimationController
{
    public string BuffAnimation = "BootHeart";
    public void PlayBuffBoot()
    {
        _animation.AnimationName = BuffAnimation;
    }
    public SkeletonAnimation Get_animation()
    {
        return _animation;
    }
}
