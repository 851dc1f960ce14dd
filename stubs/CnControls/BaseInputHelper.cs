// Stand-in for CnControls' BaseInputHelper, the base of the touch-zone input scripts: it holds the
// camera of the Canvas above (null for an overlay canvas), a cached pointer event for the pointer's
// screen position, and the id of the finger that is down (-1: none).
using UnityEngine;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class BaseInputHelper : MonoBehaviour
    {
        protected Camera UiRootCamera;
        protected PointerEventData PointerEventDataCache;
        protected int LastFingerId = -1;

        protected virtual void Awake()
        {
            var canvas = GetComponentInParent<Canvas>();
            UiRootCamera = canvas != null ? canvas.worldCamera : null;
            PointerEventDataCache = new PointerEventData();
        }
    }
}
