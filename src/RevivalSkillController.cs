/*
 * Holds a one-shot revival buff on a character. Active restarts the timer, stores the health
 * reduction and side, sets IsStillProtect and registers the REVIVAL status with Gamemanager.
 * Update ends the buff when activeTime passes or when that status has been removed elsewhere,
 * clearing the flags and destroying the child named "revival". Revival consumes the buff. It
 * removes the status, holds the character at 1 health in a dead pose for one second, then returns
 * it to Idle. It also passes ReductionHealth and the side to Health.RevivalRecive.
 */
using static EnemyStates;
using UnityEngine;
using MEC;
public class RevivalSkillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private float ReductionHealth;
    private Vector2 _direction;
    private float t;
    private CharacterData.KindOfEnemy _kindOfEnemy;
    [HideInInspector]
    public bool IsStillProtect;
    
    
    private void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {

                t += Time.deltaTime;
                // Checking the status every frame lets other code cancel the buff early by
                // removing REVIVAL.
                if (!Singleton<Gamemanager>.Instance.CheckStatus(CharacterStatus.REVIVAL,GetComponent<Character>()))
                {
                    _isRunning = false;
                    IsStillProtect = false;
                    Transform _effect = transform.Find("revival");
                    if (_effect != null)
                    {
                        Destroy(_effect.gameObject);
                    }
                    t = 0;
                }
            }
            else
            {
                _isRunning = false;
                IsStillProtect = false;
                Transform _effect = transform.Find("revival");
                if (_effect != null)
                {
                    Destroy(_effect.gameObject);
                }
                t = 0;
            }
        }
    }

    public void Active( float activeTime,float healthReduction,CharacterData.KindOfEnemy kindEnemy)
    {
        _isRunning = true;
        t = 0;
        IsStillProtect = true;
        _activeTime = activeTime;
        ReductionHealth = healthReduction;
        _kindOfEnemy = kindEnemy;
        Singleton<Gamemanager>.Instance.AddStatus(CharacterStatus.REVIVAL,GetComponent<Character>());

    }

    public void Revival()
    {
        Singleton<Gamemanager>.Instance.RemoveStatus(CharacterStatus.REVIVAL,GetComponent<Character>());
        // The collider stays off during the one-second death pose, so nothing touches the
        // character until it is back in Idle.
        GetComponent<BoxCollider2D>().enabled = false ;
        GetComponent<Character>().Data.CurrentHealth = 1;
        GetComponent<AnimationController>().PlayDeath(true);
        GetComponent<Character>().Data.State.ChangeState(CharacterConditions.Dead);
        Timing.CallDelayed(1, () =>
        {
            GetComponent<IdleControllerCharacter>().PlayIdle();
            GetComponent<Character>().Data.State.ChangeState(CharacterConditions.Idle);
            GetComponent<BoxCollider2D>().enabled = true;
        });
        GetComponent<Health>().RevivalRecive(ReductionHealth,_kindOfEnemy);
        IsStillProtect = false;
        _isRunning = false;
        Transform _effect = transform.Find("revival");
        if (_effect != null)
        {
            Destroy(_effect.gameObject);
        }
    }
}
