/*
 * Moves and shakes a camera rig. MainAxis travels toward a target in world space, while ShakeAxis
 * jitters in local space, so both can happen at once. The component enables itself only while a
 * move or shake is active.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public float MoveSpeed = 10f;
    public float SnapDistance = 0.25f;
    public Transform MainAxis, ShakeAxis;

    private Vector3 _newPosition;
    private float _currentMoveSpeed;

    private bool _isShaking;
    private int _shakeCount;
    private float _shakeIntensity;
    private float _shakeSpeed;
    private float _baseX, _baseY;
    private Vector3 _nextShakePosition;

    void Start()
    {
        // The component stays idle until Move or Shake is called. ShakeAxis's offset at start is
        // the rest position that every shake returns to.
        enabled = false;
        _baseX = ShakeAxis.localPosition.x;
        _baseY = ShakeAxis.localPosition.y;
    }

    void Update()
    {
        if(IsMoving)
        {
            MainAxis.position = Vector3.MoveTowards(MainAxis.position, _newPosition, Time.deltaTime * _currentMoveSpeed);

            // Distance is measured in x and y only, and within SnapDistance the axis jumps to the
            // target.
            if(Vector2.Distance(MainAxis.position, _newPosition) < SnapDistance)
            {
                MainAxis.position = _newPosition;
                IsMoving = false;
                if (!_isShaking)
                    enabled = false;
            }
        }

        if(_isShaking)
        {
            ShakeAxis.localPosition = Vector3.MoveTowards(ShakeAxis.localPosition, _nextShakePosition, Time.deltaTime * _shakeSpeed);

            // The count drops each time a target is reached within a fifth of the intensity. With
            // shakes = 3, the axis visits two random points, then the rest position, then stops
            // exactly there.
            if(Vector2.Distance(ShakeAxis.localPosition, _nextShakePosition) < _shakeIntensity / 5f)
            {
                _shakeCount--;
                if(_shakeCount <= 0)
                {
                    _isShaking = false;
                    ShakeAxis.localPosition = new Vector3(_baseX, _baseY, ShakeAxis.localPosition.z);
                    if (!IsMoving)
                        enabled = false;
                }
                else if(_shakeCount <= 1)
                {
                    _nextShakePosition = new Vector3(_baseX, _baseY, ShakeAxis.localPosition.z);
                }
                else
                {
                    DetermineNextShakePosition();
                }
            }
        }
    }

    public bool IsMoving { get; private set; }

    public void Move(float x, float y, float speed = 0)
    {
        if (speed > 0)
            _currentMoveSpeed = speed;
        else
            _currentMoveSpeed = MoveSpeed;

        // The target is an offset from this object's position, not from MainAxis.
        _newPosition = new Vector3(transform.position.x + x, transform.position.y + y, transform.position.z);
        IsMoving = true;
        enabled = true;
    }

    /// <summary>
    /// This does not stop a Move in progress, which keeps heading to its old target.
    /// </summary>
    public void SetPosition(Vector2 position)
    {
        MainAxis.position = new Vector3(position.x, position.y, MainAxis.position.z);
    }

    public void Shake(float intensity, int shakes, float speed)
    {
        enabled = true;
        _isShaking = true;
        _shakeCount = shakes;
        _shakeIntensity = intensity;
        _shakeSpeed = speed;
        DetermineNextShakePosition();
    }

    void DetermineNextShakePosition()
    {
        // The next point is random within ±intensity in local x and y, keeping the current z.
        _nextShakePosition = new Vector3(Random.Range(-_shakeIntensity, _shakeIntensity), Random.Range(-_shakeIntensity, _shakeIntensity), ShakeAxis.localPosition.z);
    }

}
