// Stand-in for Spine.Unity's SkeletonDataAsset: the asset that holds a skeleton's data.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        readonly SkeletonData data = new SkeletonData();

        public SkeletonData GetSkeletonData(bool quiet) => data;
    }
}
