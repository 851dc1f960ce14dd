/*
 * Runs a timed damage-over-time effect on the character it sits on. A skill calls Active, which
 * registers the POISON status with Gamemanager and schedules StartInvokeRepeating as a repeating
 * tick. Update counts the elapsed time. It ends the effect either when the active time runs out or
 * when Gamemanager no longer reports POISON for this character. Both endings cancel the tick and
 * reset t, so a later Active starts from zero.
 */
using UnityEngine;

public class PoisonSkillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private Vector2 _direction;
    float t;
    private float DamagePoison;
    private float TimeBettwenAttackPoison;
    private CharacterData.KindOfEnemy _kindOfEnemy;
    /// <summary>
    /// The effect ends in one of two ways. If the status is cleared elsewhere before time is up,
    /// the effect child named "Poison" is destroyed here. If time runs out instead, this class
    /// removes the status itself.
    /// </summary>
    private void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                if (!Singleton<Gamemanager>.Instance.CheckStatus(EnemyStates.CharacterStatus.POISON, GetComponent<Character>()))
                {
                    Transform poison = transform.Find("Poison");
                    if (poison != null)
                    {
                        Destroy(poison.gameObject);
                    }
                    StopInvokeRepeating();
                    _isRunning = false;
                    t = 0;
                }
            }
            else
            {
                Singleton<Gamemanager>.Instance.RemoveStatus(EnemyStates.CharacterStatus.POISON, GetComponent<Character>());
                StopInvokeRepeating();
                _isRunning = false;
                t = 0;
            }
        }
    }
    /// <summary>
    /// Calling this again while running replaces the old poison. The old "Poison" child and the old
    /// tick are cancelled before the new values are stored, so only one tick schedule exists at a
    /// time. The first tick fires one interval after the call, so activeTime 3 with timeBettwen 1
    /// gives at most three ticks.
    /// </summary>
    public void Active(float activeTime, float damage, CharacterData.KindOfEnemy kindOfEnemy, float timeBettwen)
    {
        if (_isRunning)
        {
            Transform poison = transform.Find("Poison");
            if (poison != null)
            {
                Destroy(poison.gameObject);
            }
            StopInvokeRepeating();
        }
        _isRunning = true;
        t = 0;
        _activeTime = activeTime;
        DamagePoison = damage;
        _kindOfEnemy = kindOfEnemy;
        TimeBettwenAttackPoison = timeBettwen;
        Singleton<Gamemanager>.Instance.AddStatus(EnemyStates.CharacterStatus.POISON, GetComponent<Character>());
        InvokeRepeating("StartInvokeRepeating", TimeBettwenAttackPoison, TimeBettwenAttackPoison);
    }
    /// <summary>
    /// This method is called by name through InvokeRepeating and CancelInvoke, so renaming it
    /// breaks those strings. Health receives the damage truncated to int, so 31.5 deals 31, while
    /// the floating text gets the unrounded value.
    /// </summary>
    public void StartInvokeRepeating()
    {
        if (GetComponent<Character>().Data.CurrentHealth > 0)
        {
            GetComponent<Health>().Damage((int)DamagePoison, _kindOfEnemy, true);
            if (gameObject.GetComponent<DamageFloatingController>())
            {
                gameObject.GetComponent<DamageFloatingController>().CreateDamageText(DamagePoison, _kindOfEnemy, DamageFloatingController.StateDamage.POISON);
            }
        }
    }
    public void StopInvokeRepeating()
    {
        CancelInvoke("StartInvokeRepeating");
    }
}
