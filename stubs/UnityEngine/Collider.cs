// Stand-in for the Unity engine's 3D Collider: only named by a demo trigger's message parameter;
// the stand-in physics is 2D and sends no 3D trigger messages.
namespace UnityEngine
{
    public class Collider : Component { }
}
