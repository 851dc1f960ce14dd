/*
 * Applies a bomb's hit to one target. Active deals base damage at once. When damage over time is
 * enabled, Update deals DamageCaused each time the elapsed time crosses a multiple of
 * TimeBetween2Cause, until the active time ends.
 */
using UnityEngine;
public class SuicideBombingSkillController : MonoBehaviour
{
    //------------Suicide Bombling

    bool _isRunning = false;
    float _activeTime;
    Vector2 _direction;

    float t;
    Transform _transform;
    int DamageCaused;
    bool IsCaused;
    CharacterData.KindOfEnemy KinOfEnemy;
    int TimeBetween2Cause;

    Transform _target;

    private void Start()
    {
        _transform = transform;
    }

    void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                // Compares whole interval counts before and after this frame's step. An interval
                // of 1 with active time 3.5 deals ticks as t passes 1, 2 and 3.
                if (IsCaused && (int)(t / TimeBetween2Cause) > (int)((t - Time.deltaTime) / TimeBetween2Cause))
                {
                    _target.GetComponent<Health>().Damage(DamageCaused, KinOfEnemy);
                }
            }
            else
            {
                IsCaused = false;
                _isRunning = false;
                t = 0f;

            }
        }
    }
    public void Active(float activeTime, int _damageCaused, float _baseDame, int _timeBetween2Cause, CharacterData.KindOfEnemy kindOfEnemy, Transform target, bool _isCausedDamage = true)
    {
        _isRunning = true;
        t = 0;
        _activeTime = activeTime;
        DamageCaused = _damageCaused;
        KinOfEnemy = kindOfEnemy;
        TimeBetween2Cause = _timeBetween2Cause;
        _target = target;
        IsCaused = _isCausedDamage;
        // The base hit lands on the call itself, before any timed ticks.
        target.GetComponent<Health>().Damage((int)_baseDame, kindOfEnemy);
    }
}
