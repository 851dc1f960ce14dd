// Stand-in for Spine.Unity.Modules' SkeletonGhost, a trail of fading copies behind a skeleton:
// nothing is drawn; it keeps whether ghosting is on.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonGhost : MonoBehaviour
    {
        public bool ghostingEnabled = true;
    }
}
