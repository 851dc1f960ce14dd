/*
 * Applies a timed buff to the character it sits on. Active raises attack damage, move speed and/or
 * animation time scale by percentages of cached base values and registers the POWERFUL status with
 * Gamemanager. Update counts the elapsed time and restores the base values once the active time is
 * reached or when Gamemanager stops reporting POWERFUL. The base values are read once in Start, so
 * Active must run after Start.
 */
using UnityEngine;

public class PowerfulSkillController : MonoBehaviour
{
    private bool _isRunning;
    private float _activeTime;
    private float IncreaseRate;
    private Vector2 _direction;
    float t;
    private CharacterData.KindOfEnemy _kindOfEnemy;
    /// <summary>
    /// These base values are captured in Start. Every buff is computed from them rather than from
    /// the current values, so repeated activations do not compound.
    /// </summary>
    private float defaultDamage;
    private float defaultMoveSpeed;
    private float defaultAttackAnimationSpeed;

    private bool isIncreaseDame;
    private bool isIncreaseMoveSpeed;
    private bool isIncreaseAttackSpeed;
    
    private void Start()
    {
        defaultDamage = GetComponent<Character>().Data.AttackDamge;
        defaultMoveSpeed = GetComponent<Character>().Data.Speed;
        defaultAttackAnimationSpeed = GetComponent<Spine.Unity.SkeletonAnimation>().timeScale;
    }
    private void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                // If the status is cleared elsewhere, the buff ends early, the stats are restored
                // and the effect child named "powerful" is destroyed.
                if (!Singleton<Gamemanager>.Instance.CheckStatus(EnemyStates.CharacterStatus.POWERFUL, GetComponent<Character>()))
                {
                    _isRunning = false;
                    t = 0;
                    GetComponent<Character>().Data.AttackDamge = defaultDamage;
                    Transform powerful = transform.Find("powerful");
                    if (powerful != null)
                    {
                        Destroy(powerful.gameObject);
                    }
                    if (isIncreaseDame)
                    {
                        GetComponent<Character>().Data.AttackDamge = defaultDamage;
                    }
                    if (isIncreaseMoveSpeed)
                    {
                        GetComponent<Character>().Data.Speed = defaultMoveSpeed;
                    }
                    if (isIncreaseAttackSpeed)
                    {
                        GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = defaultAttackAnimationSpeed;
                        GetComponent<AnimationController>().UpdateAnimationDuration();
                    }
                }
            }
            else
            {
                // Attack damage is restored here even when the damage flag is off. Speed and time
                // scale are restored only if their flags were set for this activation.
                GetComponent<Character>().Data.AttackDamge = defaultDamage;
                _isRunning = false;
                t = 0;
                if (isIncreaseDame)
                {
                    GetComponent<Character>().Data.AttackDamge = defaultDamage;
                }
                if (isIncreaseMoveSpeed)
                {
                    GetComponent<Character>().Data.Speed = defaultMoveSpeed;
                }
                if (isIncreaseAttackSpeed)
                {
                    GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = defaultAttackAnimationSpeed;
                    GetComponent<AnimationController>().UpdateAnimationDuration();
                }

            }
        }
    }
    /// <summary>
    /// The flags are stored so Update knows which values to restore. A second call while running
    /// resets the timer and recomputes from the base values, so base damage 100 with increaseRate
    /// 20 gives 100 * 1.2 = 120 both times, never 144.
    /// </summary>
    public void Active(float activeTime, float increaseRate, CharacterData.KindOfEnemy kind, float increaseMoveSpeed,float increaseAttackSpeed, bool isIncreaseDame,bool isIncreaseMoveSpeed,bool isIncreaseAttackSpeed)
    {
        if (_isRunning)
        {
            Transform powerful = transform.Find("powerful");
            if (powerful != null)
            {
                Destroy(powerful.gameObject);
            }
        }
        _isRunning = true;
        t = 0;
        _activeTime = activeTime;
        IncreaseRate = increaseRate;
        _kindOfEnemy = kind;
        this.isIncreaseDame = isIncreaseDame;
        this.isIncreaseMoveSpeed = isIncreaseMoveSpeed;
        this.isIncreaseAttackSpeed = isIncreaseAttackSpeed;

        Singleton<Gamemanager>.Instance.AddStatus(EnemyStates.CharacterStatus.POWERFUL, GetComponent<Character>());
        if (isIncreaseDame)
        {
            GetComponent<Character>().Data.AttackDamge = defaultDamage * (1 + increaseRate / 100f);
        }
        if (isIncreaseMoveSpeed)
        {
            GetComponent<Character>().Data.Speed = defaultMoveSpeed * (1 + increaseMoveSpeed / 100f);
        }
        if (isIncreaseAttackSpeed)
        {
            // AnimationController.UpdateAnimationDuration is called after each timeScale change,
            // here and on both restore paths. A value of 50 turns a time scale of 1 into 1.5.
            GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = defaultAttackAnimationSpeed * (1 + increaseAttackSpeed / 100);
            GetComponent<AnimationController>().UpdateAnimationDuration();
        }
    }
}
