/*
 * Moves a projectile toward a target point. Fire picks the mode: a target below the bullet gets a
 * ballistic arc computed from Speed and G, and any other target gets a straight line. Update
 * advances that motion each frame and turns the sprite along its path. An arc stops and removes
 * its DamageOnTouch once it falls below the target's height.
 */
using UnityEngine;

public class RocketBulletController : BulletController
{
    public float Speed = 17f;
    public float G = 10;
    public readonly float Pi = 3.14f;
    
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
    private float _offset = 1;
    public override  void Fire(CharacterData.MovingDirection direction, CharacterData.KindOfEnemy kindofEnemy,
        Transform root, Vector3 target,bool isFlyFire=false)
    {
        base.Fire(direction,kindofEnemy,root,target);
        _transform = transform;

        _targetY = target.y;
        if (target.y < _transform.position.y)
        {
            float xDelta = Mathf.Abs(_transform.position.x - target.x);
            float v02 = Speed * Speed;
            // Range formula R = v²·sin(2α)/G: maxRange is the reach at 45 degrees, and Pi minus
            // the arcsine picks the steep solution. Speed 17 and G 10 give maxRange 28.9; xDelta
            // 14.45 gives asin 0.524, angle 2.616 and _alpha about 1.31 rad, roughly 75 degrees.
            float maxRange = v02 / G;
            float angle = 0;
            if (xDelta < maxRange)
            {
                angle = Pi-Mathf.Asin(xDelta/maxRange);
                _alpha = angle / 2;
            }
            else
            {
                _alpha = Pi/4;
            }

            if (direction == CharacterData.MovingDirection.Right)
            {
                _offset = -1;
            }

            _lastPosition = transform.position;
            _startPosition = _lastPosition;
            _transform.rotation = Quaternion.Euler(0,0,Mathf.Rad2Deg*_alpha);
            // Flight time of the arc; Update adds this much to time per second, so the whole arc
            // plays in about one real second.
            _timeToMove = 2 * Speed * Mathf.Sin(_alpha) / G;
        }
        else
        {
            _vec = target - _transform.position;
            _transform.rotation = Quaternion.Euler(0,0,Mathf.Atan2(_vec.y,_vec.x)*Mathf.Rad2Deg);
            _isGoStraigth = true;
        }

    }
    
    private  void Update()
    {
        if (_isGoStraigth)
        {
            // _vec is the full offset to the target and is not normalized, so the bullet covers
            // that distance in one second whatever its length.
            _transform.position += (Vector3) _vec * Time.deltaTime;
        }
        else
        {
            if (_isStop)
            {
                return;
            }
            time += _timeToMove * Time.deltaTime;
            _x = Speed * Mathf.Cos(_alpha) * time * _offset;
            _y = Speed * Mathf.Sin(_alpha) * time - 0.5f * G * time * time;
            _transform.position = new Vector3(_x, _y, 0) + _startPosition;
            _vec = transform.position - _lastPosition;
            _transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y, _vec.x) * Mathf.Rad2Deg);
            _lastPosition = _transform.position;
            if (_transform.position.y < _targetY)
            {
                Destroy(GetComponent<DamageOnTouch>());
                _isStop = true;
            }
        }
    }
}
