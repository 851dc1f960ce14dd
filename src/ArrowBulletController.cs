/*
 * Moves an arrow-like shot along a computed trajectory each frame instead of through physics.
 * Fire, which must run before the first Update because it caches the transform, picks one of two
 * setups from whether the target lies below the shooter: an angled lob using Speed, or a climbing
 * arc using SpeedFly whose apex clears the target height. It stores the launch point, angle,
 * facing sign and a time multiplier in fields that Update then reads. Update advances simulated
 * time, places the shot at launch point plus the arc offset, turns it along its frame-to-frame
 * motion and, except on the climbing arc, freezes it once it drops below the target height.
 */
using MEC;

using Spine.Unity;


using UnityEngine;

using static CharacterData;

using static MECExtensionMethods;

using static StaticDatagame;

using static UnityEngine.GameObject;

using static UnityEngine.Vector2;

using static UnityEngine.Vector3;

public class ArrowBulletController : BulletController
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

    public float Speed = 17f;

    public float SpeedFly = 15f;

    public float G = 10f;

    public readonly float Pi = 3.14f;

    private float _offset = 1f;

    [HideInInspector]
    public bool IsFlyFire;

    #region Public methods

    public override void Fire(MovingDirection direction, KindOfEnemy kindofEnemy, Transform root, Vector3 target, bool IsFlyFire = false)
    {
        this.IsFlyFire = IsFlyFire;
        base.Fire(direction, kindofEnemy, root, target);
        _transform = this.transform;
        _targetY = target.y;
        //不射直线
        if (target.y < _transform.position.y)
        {
            //pow(v0)*sin(2x)/g<=pow(SpeedMove)/g ,  sin(2x) <= 1;
            var distanceX = Mathf.Abs(_transform.position.x - target.x);
            // Speed²/G is the farthest level-ground reach at this speed: 17²/10 = 28.9 units.
            var maxRange = Speed * Speed / G;

            if (distanceX < maxRange)
            {
                var sin2x = distanceX / maxRange;
                // Takes the steeper of the two angles that reach the distance: for 14.45 units,
                // sin2x = 0.5, Asin gives 0.5236, so 2x = 2.6164 and _alpha ≈ 1.308 rad (about
                // 75°); at 28.9 units or more the 45° angle is used instead.
                var _2x = Pi - Mathf.Asin(sin2x);
                _alpha = _2x / 2;
            }
            else
            {
                _alpha = Pi / 4;
            }

            //offset
            if (direction == MovingDirection.Right)
            {
                // Facing Right makes _offset -1, so horizontal travel runs toward negative x.
                _offset = -1;
            }

            _lastPosition = transform.position;
            _startPosition = _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * _alpha);
            var twiceVerticalSpeed = 2 * Speed * Mathf.Sin(_alpha);
            // 2·Speed·sin(α)/G is the level-ground flight time; Update multiplies frame time by it
            // (about 2.40 at 45°), so the arc plays faster than real time.
            _timeToMove = twiceVerticalSpeed / G;
            return;
        }

        //offset
        if (direction == MovingDirection.Right)
        {
            _offset = -1;
        }

        _lastPosition = transform.position;
        _startPosition = _lastPosition;
        _vec = target - _transform.position;
        _isGoStraigth = true;
        _vec.y += 3f;
        // Chooses the launch angle whose apex height v²sin²α/(2G) equals the vertical gap plus 3:
        // a gap of 2 gives 5, sqrt(100)/15 = 0.667, α ≈ 0.73 rad; the gap plus 3 must stay at or
        // below SpeedFly²/(2G) = 11.25 for Asin to have a value.
        _alpha = Mathf.Asin(Mathf.Sqrt(2 * G * _vec.y) / SpeedFly);
        var range = (2 * SpeedFly * SpeedFly * Mathf.Sin(_alpha) * Mathf.Cos(_alpha)) / G;
        // Range divided by horizontal speed reduces to 2·SpeedFly·sin(α)/G, the flight time, 2.0
        // in the example above.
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

            // Simulated time, not real time, drives the arc, so frame rate changes the step size
            // but not the path.
            time += _timeToMove * Time.deltaTime;
            _x = SpeedFly * Mathf.Cos(_alpha) * time * _offset;
            _y = (SpeedFly * Mathf.Sin(_alpha) * time) - 0.5f * (G * time * time);

            _transform.position = new Vector3(_x, _y, 0f) + _startPosition;

            _vec = transform.position - _lastPosition;
            // The heading comes from the displacement since last frame, keeping the sprite pointed
            // along its motion.
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
        }
        else if (IsFlyFire)
        {
            if (_isStop)
                return;

            time += _timeToMove * Time.deltaTime;
            // A horizontal launch: constant sideways speed while falling under G from the launch
            // height.
            _x = Speed * time * _offset;
            _y = -0.5f * (G * time * time);

            _transform.position = new Vector3(_x, _y, 0f) + _startPosition;

            _vec = transform.position - _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
            // Once below the target height the touch component matching the tag is removed so the
            // grounded shot deals no more hits, and _isStop freezes it until the base timer
            // destroys it.
            if (_transform.position.y < _targetY)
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
            _x = Speed * Mathf.Cos(_alpha) * time * _offset;
            _y = (Speed * Mathf.Sin(_alpha) * time) - 0.5f * (G * time * time);

            _transform.position = new Vector3(_x, _y, 0f) + _startPosition;

            _vec = transform.position - _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
            if (_transform.position.y < _targetY)
            {
                if (gameObject.tag == "Arrow")
                    Destroy(GetComponent<MutaneOnTouch>());
                else
                    Destroy(GetComponent<DamageOnTouch>());
                _isStop = true;
            }
        }
    }

    #endregion
}
