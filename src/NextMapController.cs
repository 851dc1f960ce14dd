/*
 * Turns horizontal swipes inside TouchZone into moves between maps numbered 0 to MaxMapIndex,
 * which are kept in StaticDatagame. The first sideways movement of a drag fixes _isFirstLeft and
 * calls CameraMoveController.SetupPosition. Later movement records the latest direction and pans
 * by the per-frame x change. On release, if a direction was fixed, IsFinishTouch is cleared and
 * SetupTarGet receives both directions, and input then stays ignored until IsFinishTouch is true
 * again. In the middle maps a drag may start either way; at the first map only a leftward drag
 * starts one, and at the last map only a rightward one.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public class NextMapController : BaseInputHelper
{
    public Transform TargetCamera;
    public RectTransform TouchZone;
    public CameraMoveController CameraMoveController;
    /// <summary>
    /// Converts screen to world for all x readings here, separately from Camera.main.
    /// </summary>
    public Camera Camera;
    /// <summary>
    /// True once this drag has chosen its first direction. A release without it does nothing.
    /// </summary>
    private bool _isSetDirectionPosittion;
    /// <summary>
    /// Direction of the first movement of the drag; true means the pointer moved to smaller world
    /// x.
    /// </summary>
    private bool _isFirstLeft;
    /// <summary>
    /// Direction of the most recent movement. It goes to SetupTarGet together with the first
    /// direction.
    /// </summary>
    private bool _isNextLeftDirection;
    /// <summary>
    /// Pointer world x from the previous handled frame, the base for direction tests and pan
    /// deltas.
    /// </summary>
    private float _lastXPosition;
    
    protected override void Awake()
    {
        base.Awake();
        // Each Awake resets the shared map position to the first map and sets the last index to 5,
        // which gives maps 0 to 5.
        StaticDatagame.CurrentMapIndex = 0;
        StaticDatagame.MaxMapIndex = 5;
    }

    void OnEnable() 
    {
        // Replaces any inspector value with the component on the main camera every time this
        // object is enabled.
        CameraMoveController = Camera.main.GetComponent<CameraMoveController>();    
    }

    private void Update() 
    {
        // Cleared on each accepted release, so swipes stay blocked until IsFinishTouch is set true
        // again.
        if (!StaticDatagame.IsFinishTouch)
        {
            return;
        }
        if (Input.touchCount > 0)
        {
            var touch = Input.GetTouch(0);
            PointerEventDataCache.position = touch.position;
            if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, touch.position, UiRootCamera)
                && touch.phase == TouchPhase.Began
                && LastFingerId == -1)
            {
                _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                LastFingerId = 0xff;
                return;
            }
            else if (touch.phase == TouchPhase.Ended && touch.fingerId == LastFingerId)
            {
                if (!_isSetDirectionPosittion)
                {
                    return;
                }
                // With a last index of 0 there is no other map, so the release is dropped.
                if (StaticDatagame.MaxMapIndex == 0)
                {
                    return;
                }
                // Clearing the flag before SetupTarGet blocks new swipes while the camera moves to
                // its target.
                StaticDatagame.IsFinishTouch = false;
                CameraMoveController.SetupTarGet(_isFirstLeft, _isNextLeftDirection);
                _isSetDirectionPosittion = false;
                return;
            }
            else if (touch.phase == TouchPhase.Moved && touch.fingerId == LastFingerId)
            {
                if (IsInMiddle())
                {
                    if (!_isSetDirectionPosittion)
                    {
                        // No sideways change yet, so no direction can be chosen this frame.
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                        {
                            return;
                        }
                        // A pointer at smaller x than last frame counts as a leftward drag.
                        _isFirstLeft = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                        CameraMoveController.SetupPosition(_isFirstLeft);
                        _isSetDirectionPosittion = true;
                    }
                    else
                    {
                       _isNextLeftDirection = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                    }
                    // In the later-frame case a still pointer means no pan and leaves the base
                    // unchanged.
                    if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                    {
                        return;
                    }
                    // Pans by the previous x minus the current x. Example: 3.0 then 2.2 gives
                    // Move(0.8).
                    CameraMoveController.Move(_lastXPosition - Camera.ScreenToWorldPoint(PointerEventDataCache.position).x);
                    _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                    return;
                }
                else
                {
                    if (StaticDatagame.MaxMapIndex == 0)
                    {
                        return;
                    }
                    // At the first map, a rightward start neither picks a direction nor pans.
                    if (StaticDatagame.CurrentMapIndex == 0)
                    {
                        if (!_isSetDirectionPosittion)
                        {
                            if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                            {
                                return;
                            }
                            // Only a leftward movement may start the drag here.
                            if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition)
                            {
                                _isFirstLeft = true;
                                CameraMoveController.SetupPosition(_isFirstLeft);
                                _isSetDirectionPosittion = true;
                            }
                        }
                        else
                        {
                            _isNextLeftDirection = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                            if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                            {
                                return;
                            }
                            CameraMoveController.Move(_lastXPosition - Camera.ScreenToWorldPoint(PointerEventDataCache.position).x);
                            
                        }
                        // The base is updated even when a rightward movement was ignored, so later
                        // tests compare against the latest frame.
                        _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                        return;
                    }
                    else if (StaticDatagame.CurrentMapIndex == StaticDatagame.MaxMapIndex)
                    {
                        if (!_isSetDirectionPosittion)
                        {
                            if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                            {
                                return;
                            }
                            if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x > _lastXPosition)
                            {
                                _isFirstLeft = false;
                                CameraMoveController.SetupPosition(_isFirstLeft);
                                _isSetDirectionPosittion = true;
                            }
                        }
                        else
                        {
                            _isNextLeftDirection = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                            if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                            {
                                return;
                            }
                            CameraMoveController.Move(_lastXPosition - Camera.ScreenToWorldPoint(PointerEventDataCache.position).x);
                        }
                        // As at the first map, the base is updated whether or not a direction was
                        // picked.
                        _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                        return;
                    }
                }
            }
        }
        PointerEventDataCache.position = Input.mousePosition;
        // Mouse press and release are only handled inside the zone, but the hold handling below
        // also runs outside it.
        if (RectTransformUtility.RectangleContainsScreenPoint(TouchZone, PointerEventDataCache.position, UiRootCamera))
        {
            if (Input.GetMouseButtonDown(0))
            {
                _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                LastFingerId = 0xff;
                return;
            }
            else if (Input.GetMouseButtonUp(0) && LastFingerId == 0xff)
            {
                if (!_isSetDirectionPosittion)
                {
                    return;
                }
                if (StaticDatagame.MaxMapIndex == 0)
                {
                    return;
                }
                StaticDatagame.IsFinishTouch = false;
                CameraMoveController.SetupTarGet(_isFirstLeft, _isNextLeftDirection);
                _isSetDirectionPosittion = false;
                return;
            }
        }
        // Held mouse movement follows the same middle, first-map and last-map rules as touch
        // movement.
        if (Input.GetMouseButton(0) && LastFingerId == 0xff)
        {
            if (IsInMiddle())
            {
                if (!_isSetDirectionPosittion)
                {
                    if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                    {
                        return;
                    }
                    _isFirstLeft = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                    CameraMoveController.SetupPosition(_isFirstLeft);
                    _isSetDirectionPosittion = true;
                }
                else
                {
                    _isNextLeftDirection = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                }
                if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                {
                    return;
                }
                CameraMoveController.Move(_lastXPosition - Camera.ScreenToWorldPoint(PointerEventDataCache.position).x);
                _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
            }
            else
            {
                if (StaticDatagame.MaxMapIndex == 0)
                {
                    return;
                }
                if (StaticDatagame.CurrentMapIndex == 0)
                {
                    if (!_isSetDirectionPosittion)
                    {
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                        {
                            return;
                        }
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition)
                        {
                            _isFirstLeft = true;
                            CameraMoveController.SetupPosition(_isFirstLeft);
                            _isSetDirectionPosittion = true;
                        }
                    }
                    else
                    {
                        _isNextLeftDirection = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                        {
                            return;
                        }
                        CameraMoveController.Move(_lastXPosition - Camera.ScreenToWorldPoint(PointerEventDataCache.position).x);
                        
                    }
                    _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                }
                else if (StaticDatagame.CurrentMapIndex == StaticDatagame.MaxMapIndex)
                {
                    if (!_isSetDirectionPosittion)
                    {
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                        {
                            return;
                        }
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x > _lastXPosition)
                        {
                            _isFirstLeft = false;
                            CameraMoveController.SetupPosition(_isFirstLeft);
                            _isSetDirectionPosittion = true;
                        }
                    }
                    else
                    {
                        _isNextLeftDirection = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x < _lastXPosition;
                        if (Camera.ScreenToWorldPoint(PointerEventDataCache.position).x == _lastXPosition)
                        {
                            return;
                        }
                        CameraMoveController.Move(_lastXPosition - Camera.ScreenToWorldPoint(PointerEventDataCache.position).x);
                    }
                    _lastXPosition = Camera.ScreenToWorldPoint(PointerEventDataCache.position).x;
                }
            }
        }
    }

    /// <summary>
    /// True only strictly between the first and the last map. Example: with a last index of 5,
    /// indices 1 to 4 return true and 0 and 5 return false.
    /// </summary>
    bool IsInMiddle()
    {
        if (StaticDatagame.CurrentMapIndex < StaticDatagame.MaxMapIndex && StaticDatagame.CurrentMapIndex > 0)
        {
            return true;
        }
        return false;
    }
}
