// Stand-in for MovementEffects.Extensions: builds movements over time of a Transform.
using UnityEngine;

namespace MovementEffects.Extensions
{
    public static class MovementExtensions
    {
        /// <summary>Turns the local rotation from its value now to the target over the time.</summary>
        public static MovementOverTime MoTLocalSpaceRotateTo(this Transform transform, float time, Quaternion target)
        {
            Quaternion start = transform.localRotation;
            return new MovementOverTime(transform, time, t => transform.localRotation = Quaternion.Slerp(start, target, t));
        }
    }
}
