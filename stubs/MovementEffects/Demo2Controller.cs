// Stand-in for the MovementEffects demo's Demo2Controller: told by the demo triggers what hit the
// floor or a cube, it logs it.
using UnityEngine;

namespace MovementDemos
{
    public class Demo2Controller : MonoBehaviour
    {
        public void FloorHit(Collider otherCollider) => Debug.Log(otherCollider.name + " hit the floor");
        public void CubeHit(GameObject cube, Collider otherCollider) => Debug.Log(otherCollider.name + " hit " + cube.name);
    }
}
