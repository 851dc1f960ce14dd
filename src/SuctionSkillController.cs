/*
 * Moves a grabbed unit at a fixed velocity and removes it once it has shrunk small enough. Active
 * stores the unit, its velocity (speed times direction), the duration and the caster root. Update
 * then moves the unit each frame while time remains. When the unit's horizontal scale magnitude
 * reaches 0.3 or less, Update adds TempFix to the root and destroys the unit. The shrinking itself
 * is driven by SuctionSkillInTarget's ReScale.
 */
using UnityEngine;

public class SuctionSkillController : MonoBehaviour
{
    private bool _isRunning = false;
    private float _activeTime;
    private float _speed;
    private Vector2 _direction = Vector2.up;
    private float t;
    private Transform _transform;
    private Transform Root;
    public GameObject Effect_Attack;
    // Update is called once per frame
    void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                // The velocity is in units per second: a speed of 3 upward moves the unit 3 units
                // up each second.
                _transform.position += (Vector3)_direction * Time.deltaTime;
                ///Check Scale base on Kind of Enemy
                if(_transform.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Player)
                {
                    if (Mathf.Abs(_transform.localScale.x) <= 0.3)
                    {
                        Root.gameObject.AddComponent<TempFix>();
                        Destroy(_transform.gameObject);
                        _isRunning = false;
                        t = 0;
                    }
                }
                else if(_transform.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                {
                    // This is the same test as the Player branch, written in negated form; it is
                    // true when the absolute x scale is 0.3 or less.
                    if (-Mathf.Abs(_transform.localScale.x) >= -0.3)
                    {
                        Root.gameObject.AddComponent<TempFix>();
                        Destroy(_transform.gameObject);
                        _isRunning = false;
                        t = 0;
                    }
                }
            }
            else
            {
                // If time runs out before the unit has shrunk enough, movement simply stops and
                // the unit stays where it is.
                _isRunning = false;
                t = 0;
            }
        }
    }
    public void Active(float activeTime, float speed,Vector2 direction,Transform _target,Transform _root)
    {
        _transform = _target;
        _isRunning = true;
        t = 0;
        _direction = speed * direction;
        _activeTime = activeTime;
        Root = _root;
    }

    
}
