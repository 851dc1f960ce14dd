/*
 * Pushes its object in a fixed direction at constant speed for a set time. The X position is kept
 * between the player tower start and the enemy tower start. Active stores the root and, after a
 * delay, starts the push. Update then moves the object each frame until the time runs out or the
 * root is gone.
 */
using UnityEngine;

public class KnockbackSkillController : MonoBehaviour
{

    private float _activeTime;
    private bool _isRunning;
    private float t;
    private Transform _transform;
    private CharacterData.KindOfEnemy  _kindOfEnemy;
    private float _distanceKnockback;
    private Vector2 _direction;
    private Character Root;
    void Start()
    {
       _transform = transform;
    }
    void Update()
    {
       if (_isRunning)
       {
           // The push stops early once Root reads as null, for example after it was destroyed.
           if (t < _activeTime && Root!=null)
           {
                t += Time.deltaTime;
              // Example: speed 3 along Vector2.right moves 3 units per second, so 0.5 s covers 1.5
              // units.
              _transform.position +=((Vector3) _direction * Time.deltaTime);

              // Clamping X keeps pushed characters from leaving the stretch between the two tower
              // start points.
              if(_transform.position.x <Gamemanager.Instance.TowerPlayerStart.x)
              {
                  _transform.position = new Vector3 (Gamemanager.Instance.TowerPlayerStart.x,_transform.position.y,_transform.position.z);
              }
              else if (_transform.position.x > Gamemanager.Instance.TowerEnemyStart.x)
              {
                  _transform.position = new Vector3 (Gamemanager.Instance.TowerEnemyStart.x,_transform.position.y,_transform.position.z);
              }
           }
           else
           {
               _isRunning = false;
               t = 0;

           }

       }
    }

    public void Active(float activeTime,  float speedKnockback, Vector2 direction, float distanceKnockback, Character _root, float TimeDelayActive)
    {
        // _isRunning is only set when the delay ends, so calls made during the delay are not
        // blocked. Each one schedules its own start, and the last to fire sets the values.
        if (_isRunning)
        {
            return;
        }
        Root = _root;
        MEC.Timing.CallDelayed(TimeDelayActive, () =>
        {
            _isRunning = true;
            _activeTime = activeTime;
            _direction = speedKnockback * direction;
            _distanceKnockback = distanceKnockback;
        });
    }

    private float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }
}
