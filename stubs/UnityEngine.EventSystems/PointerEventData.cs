// Stand-in for UnityEngine.EventSystems' PointerEventData: the pointer's screen position, which the
// input helpers keep in a cached instance.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }
}
