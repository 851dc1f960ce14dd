/*
 * Pans the main camera sideways while a finger or the mouse is dragged inside TouchZone. On each
 * movement frame, the pointer's world x is compared with the previous frame's x, and the
 * difference goes to CameraController.Move. A touch press or movement returns before the mouse
 * code runs. The mouse path marks its ownership with LastFingerId 255.
 */
using UnityEngine;
using CnControls;
using UnityEngine.EventSystems;

namespace CnControls
{
    public class MoveCamera : BaseInputHelper
    {
        public RectTransform TouchZone;
        public Camera camerass;
        private float _startXPosition;
        private float _nextXPosition;
        /// <summary>
        /// Taken from Camera.main in Awake, so the main camera must carry a CameraController.
        /// </summary>
        private CameraController _cameraController;

        protected override void Awake()
        {
            base.Awake();
            _cameraController = Camera.main.GetComponent<CameraController>();
        }
        

        public void Update()
        {
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                PointerEventDataCache.position = touch.position;
                if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, touch.position, UiRootCamera)
                    && touch.phase == TouchPhase.Began
                    && LastFingerId == -1)
                {
                    // Start point of the drag in world x, used as the base for the first delta.
                    _startXPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position).x;
                    print(_startXPosition);
                    LastFingerId = touch.fingerId;
                    return;
                }
                else if (touch.phase == TouchPhase.Ended && touch.fingerId == LastFingerId)
                {
                    // Frees the pointer so that a new press can begin.
                    LastFingerId = -1;
                    return;
                }
                else if (touch.phase == TouchPhase.Moved && touch.fingerId == LastFingerId)
                {
                    _nextXPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position).x;
                    // Passes the previous x minus the current x. Example: 2.0 then 1.5 gives
                    // Move(0.5), so a drag to the left sends a positive value.
                    _cameraController.Move(_startXPosition-_nextXPosition);
                    // The base moves forward each frame, so each Move receives only that frame's
                    // change.
                    _startXPosition = _nextXPosition;
                    return;
                }
            }
            PointerEventDataCache.position = Input.mousePosition;
            // Mouse press and hold are only acted on while the cursor is inside the zone.
            if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, PointerEventDataCache.position, UiRootCamera))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    _startXPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position).x;
                    // 255 marks the mouse as owner, to match the hold check below.
                    LastFingerId = 0xff;
                }
                else if (Input.GetMouseButtonUp(0) && LastFingerId == 0xff)
                {
                }
                else if (Input.GetMouseButton(0) && LastFingerId == 0xff)
                {
                    _nextXPosition = Camera.main.ScreenToWorldPoint(PointerEventDataCache.position).x;
                    _cameraController.Move(_startXPosition - _nextXPosition);
                    _startXPosition = _nextXPosition;
                }
            }
        }
    }
}
