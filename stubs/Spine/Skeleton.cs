// Stand-in for Spine's Skeleton: the posed skeleton of a renderer; here only its tint.
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public float r = 1f, g = 1f, b = 1f, a = 1f;

        public void SetColor(Color color) { r = color.r; g = color.g; b = color.b; a = color.a; }
    }
}
