/*
 * Forwards trigger entries to Demo2Controller. A floor trigger passes only the other collider,
 * while a cube trigger also passes its parent object, so it must have a parent.
 */
using UnityEngine;

namespace MovementDemos
{
    public class CubeTrigger : MonoBehaviour
    {
        public Demo2Controller Controller;
        public bool FloorTrigger;

        public void OnTriggerEnter(Collider otherCollider)
        {
            if (Controller != null)
            {
                if (FloorTrigger)
                {
                    Controller.FloorHit(otherCollider);
                }
                else
                {
                    Controller.CubeHit(transform.parent.gameObject, otherCollider);
                }
            }
        }
    }
}
