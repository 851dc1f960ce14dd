/*
 * Caches its transform and, each frame that Target is set, measures the world distance to it,
 * comparing the result against 10 units.
 */
using UnityEngine;

public class MoveToTargetController : MonoBehaviour
{
    public Transform Target;

    private Transform _transform;
    private void Start()
    {
        _transform = transform;
    }

    private void Update()
    {
        if (Target == null)
        {
            return;
        }
        else
        {
            if (ReturnDistance() > 10)
            {
            }
            else
            {
                return;
            }
        }
    }

    float ReturnDistance()
    {
        // This is the Euclidean distance between the two world positions.
        return (Target.position - _transform.position).magnitude;
    }
}
