// Stand-in for Spine.Unity's SkeletonAnimation, a renderer of skeletal animation. Nothing is drawn:
// it keeps the animation that plays (AnimationName, loop, timeScale), the skeleton (its tint) and
// the skeleton data asset whose animation list the host's prefab builder sets.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public bool loop;
        public float timeScale = 1f;
        public Skeleton skeleton = new Skeleton();
        public string AnimationName { get; set; }
    }
}
