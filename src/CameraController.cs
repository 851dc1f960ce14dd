/*
 * Pans the camera horizontally between MinX and MaxX through Move, which takes the desired
 * sideways shift.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private Transform _transform;

    public float MaxX = 18f;

    public float MinX = -18f;

    public float CameraSpeed = 0.3f;

    #region Utilities

    private void Start()
    {
        _transform = transform;
    }

    public void Move(float x)
    {
        var pos = _transform.position;
        // Velocity restarts at zero every call, so each call covers only part of the distance, set
        // by frame time and CameraSpeed.
        var xVelocity = 0f;

        // When the shift would cross a limit, the camera eases toward that limit instead: at x =
        // 17 a shift of 2 targets 18, not 19.
        if (x < 0)
        {
            if ((pos.x + x) < MinX)
            {
                pos.x = Mathf.SmoothDamp(pos.x, MinX, ref xVelocity, CameraSpeed);
                _transform.position = pos;
                return;
            }
        }
        else if (x > 0)
        {
            if ((pos.x + x) > MaxX)
            {
                pos.x = Mathf.SmoothDamp(pos.x, MaxX, ref xVelocity, CameraSpeed);
                _transform.position = pos;
                return;
            }
        }

        pos.x = Mathf.SmoothDamp(pos.x, pos.x + x, ref xVelocity, CameraSpeed);
        _transform.position = pos;
    }

    #endregion
}
