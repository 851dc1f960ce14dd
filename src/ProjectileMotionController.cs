/*
 * Moves a shot each frame along a scripted fall rather than physics. Fire, which must run before
 * Update because it caches the transform, records the launch point, facing sign and target height,
 * and derives a launch angle that sets the starting rotation and the time multiplier. Whatever
 * branch Update takes, the position follows a horizontal throw: constant sideways speed Speed and
 * a drop of ½·G·t² from the launch point, with the sprite turned along its motion. The shot
 * freezes and loses its touch component once it falls past the target height, by 5 extra units on
 * the climbing and flying paths.
 */
using MEC;

using UnityEngine;

using static CharacterData;

public class ProjectileMotionController : BulletController
{
    private float _alpha;

    private float _x;

    private float _y;

    private float time;

    private Vector3 _lastPosition;

    private Vector3 _startPosition;

    private Vector2 _vec;

    private Transform _transform;

    private bool _isGoStraigth;

    private float _targetY;

    private bool _isStop;

    private float _timeToMove;

    private bool IsFlyFire;

    public float Speed = 17f;

    public float SpeedFly = 20f;

    public float G = 10f;

    public float H = 3f;

    public readonly float Pi = 3.14f;

    private float _offset = 1f;

    #region Public methods

    public override void Fire(MovingDirection direction, KindOfEnemy kindofEnemy, Transform root, Vector3 target, bool isFlyFire)
    {
        IsFlyFire = isFlyFire;
        base.Fire(direction, kindofEnemy, root, target);
        _transform = transform;
        _targetY = target.y;

        //不射直线
        if (target.y < _transform.position.y)
        {
            var distanceX = Mathf.Abs(_transform.position.x - target.x);
            // Horizontal distance a level throw at Speed covers while dropping H: 17·sqrt(6/10) ≈
            // 13.17 units.
            var maxRange = Speed * Mathf.Sqrt((2 * H) / G);

            var result = 0f;
            if (distanceX < maxRange)
            {
                var sin2x1 = distanceX / maxRange;
                // Tracing 6.585 units: ratio 0.5, Asin 0.5236, halved to 0.2618, result 2.878 and
                // _alpha ≈ 1.439 rad; at 13.17 units or more _alpha is 45°.
                result = Pi - Mathf.Asin(sin2x1) / 2;
                _alpha = result / 2;
            }
            else
            {
                _alpha = Pi / 4;
            }

            //offset
            if (direction == CharacterData.MovingDirection.Right)
            {
                _offset = -1;
            }

            _lastPosition = transform.position;
            _startPosition = _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * _alpha);
            var twiceVerticalSpeed = 2 * Speed * Mathf.Sin(_alpha);
            // _alpha only feeds the start rotation and this multiplier, since Update's motion
            // ignores the angle; at 45° it is 2·17·0.707/10 ≈ 2.40.
            _timeToMove = twiceVerticalSpeed / G;
            return;
        }

        //offset
        if (direction == CharacterData.MovingDirection.Right)
        {
            _offset = -1;
        }

        _lastPosition = transform.position;
        _startPosition = _lastPosition;
        _vec = target - _transform.position;
        _isGoStraigth = true;
        _vec.y += 3f;
        // With SpeedFly 20, a gap of 2 plus 3 gives sqrt(100)/20 = 0.5 and α ≈ 0.524 rad; the gap
        // plus 3 must stay at or below 20 for Asin to have a value.
        _alpha = Mathf.Asin(Mathf.Sqrt(2 * G * _vec.y) / SpeedFly);
        var range = (2 * SpeedFly * SpeedFly * Mathf.Sin(_alpha) * Mathf.Cos(_alpha)) / G;
        // Reduces to 2·SpeedFly·sin(α)/G, here 2.0, the time multiplier Update uses.
        _timeToMove = range / (SpeedFly * Mathf.Cos(_alpha));
    }

    #endregion

    #region Utilities methods

    private void Update()
    {
        if (_isGoStraigth)
        {
            if (_isStop)
                return;

            // Frame time scaled by _timeToMove advances the simulated clock.
            time += _timeToMove * Time.deltaTime;
            _x = Speed * time * _offset;
            _y = -0.5f * (G * time * time);

            _transform.position = new Vector3(_x, _y, 0f) + _startPosition;

            _vec = transform.position - _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
            // Stops only once 5 units below the target height, removing MutaneOnTouch for shots
            // tagged Arrow and DamageOnTouch otherwise.
            if (_transform.position.y + 5 < _targetY)
            {
                if (gameObject.tag == "Arrow")
                    Destroy(GetComponent<MutaneOnTouch>());
                else
                    Destroy(GetComponent<DamageOnTouch>());
                _isStop = true;
            }
        }
        else if (IsFlyFire)
        {
            if (_isStop)
                return;

            time += _timeToMove * Time.deltaTime;
            _x = Speed * time * _offset;
            _y = -0.5f * (G * time * time);

            _transform.position = new Vector3(_x, _y, 0f) + _startPosition;

            _vec = transform.position - _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
            if (_transform.position.y + 5 < _targetY)
            {
                if (gameObject.tag == "Arrow")
                    Destroy(GetComponent<MutaneOnTouch>());
                else
                    Destroy(GetComponent<DamageOnTouch>());
                _isStop = true;
            }
        }
        else
        {
            if (_isStop)
                return;

            time += _timeToMove * Time.deltaTime;
            _x = Speed * time * _offset;
            _y = -0.5f * (G * time * time);

            _transform.position = new Vector3(_x, _y, 0f) + _startPosition;

            _vec = transform.position - _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
            // This path stops right at the target height and always removes DamageOnTouch,
            // whatever the tag.
            if (_transform.position.y < _targetY)
            {
                Destroy(GetComponent<DamageOnTouch>());
                _isStop = true;
            }
        }
    }

    #endregion
}
