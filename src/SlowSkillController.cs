/*
 * Applies a timed slow to its character. Start caches Data.Speed as DefaultSpeed. Active sets the
 * speed to DefaultSpeed × (1 − slowSpeed/100), registers the SLOW status and restarts the timer.
 * Update restores DefaultSpeed when the time runs out or when SLOW has been removed elsewhere.
 */
using static EnemyStates;
using UnityEngine;


public class SlowSkillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private Vector2 _direction;
    private float t;
    private Transform _transform;
    private float SpeedReductionRate;
    private float DefaultSpeed;

    // Start is called before the first frame update
    void Start()
    {
        DefaultSpeed = GetComponent<Character>().Data.Speed;
        
        _transform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime )
            {

                t += Time.deltaTime;
                if (!Singleton<Gamemanager>.Instance.CheckStatus(CharacterStatus.SLOW,GetComponent<Character>()))
                {
                    GetComponent<Character>().Data.Speed = DefaultSpeed ;
                    _isRunning = false;
                    t = 0;
                    Transform _effect = transform.Find("Slow");
                    if (_effect != null)
                    {
                        Destroy(_effect.gameObject);
                    }
                }
            }
            else
            {
                GetComponent<Character>().Data.Speed = DefaultSpeed ;
                Singleton<Gamemanager>.Instance.RemoveStatus(CharacterStatus.SLOW,GetComponent<Character>());
                _isRunning = false;
                t = 0;
            }
        }
    }

    public void Active(float slowSpeed,float timeSlow)
    {
        _isRunning = true;
        t = 0;
        SpeedReductionRate = slowSpeed ;
        _activeTime = timeSlow;
        // Computed from the cached default, so repeated slows replace rather than compound: a
        // default of 2 with slowSpeed 30 gives 1.4 each time. Start must have run first, or
        // DefaultSpeed is still 0.
        GetComponent<Character>().Data.Speed = DefaultSpeed * (1-SpeedReductionRate/100);
        Singleton<Gamemanager>.Instance.AddStatus(CharacterStatus.SLOW,GetComponent<Character>());
        // Removes any earlier "Slow" effect; SlowSkillInRange attaches a fresh one after its
        // delay.
        Transform _effect = transform.Find("Slow");
        if (_effect != null)
        {
            Destroy(_effect.gameObject);
        }
    }
}
