/*
 * Temporarily raises the attached Character's attack damage and/or speeds up its Spine animation
 * while shortening its attack cooldown, then puts back the values captured in Start once the
 * active time has passed. Active applies the boost straight away and ignores any call made while a
 * boost is still running. Update counts the elapsed time and restores only the stats that the last
 * activation changed. Start must run before Active, because the defaults it reads are the base for
 * both the scaling and the restore.
 */
using UnityEngine;
using Spine.Unity;

public class DameWithHpReductionSkillController : MonoBehaviour
{
    private float _activeTime;
    private bool _isRunning;
    /// <summary>
    /// Seconds elapsed since the current activation; it goes back to 0 when the boost expires.
    /// </summary>
    private float t = 0;
    //DameHpReduction
    private float DamageIncrease;
    /// <summary>
    /// Captured once in Start and never refreshed, so any later change to the base damage is
    /// overwritten when a boost ends.
    /// </summary>
    private float defaultDamage;


    private float AttackSpeedAnimationIncrease;
    private float cooldownAttack;
    private float defaultAtackSpeed;
    private float defaultCooldownAttack;

    private bool IsIncreaseDamage;
    private bool IsIncreaseAtackSpeed;
    private void Start()
    {
        defaultDamage = GetComponent<Character>().Data.AttackDamge;
        defaultAtackSpeed = GetComponent<SkeletonAnimation>().timeScale;
        defaultCooldownAttack = GetComponent<Character>().Data.CountDowntime;
    }
    // Update is called once per frame
    void Update()
    {
        if (_isRunning)
        {
            // The restore runs on the first frame after t reaches _activeTime, so the boost lasts
            // up to one frame longer than activeTime.
            if (t < _activeTime)
            {
                t += Time.deltaTime;
            }
            else
            {
                // The flags come from the last Active call, so a stat that was not boosted keeps
                // whatever value it has now.
                if (IsIncreaseDamage)
                {
                    GetComponent<Character>().Data.AttackDamge = defaultDamage;
                }
                if (IsIncreaseAtackSpeed)
                {
                    GetComponent<SkeletonAnimation>().timeScale = defaultAtackSpeed;
                    GetComponent<Character>().Data.CountDowntime = defaultCooldownAttack;
                }

                _isRunning = false;
                t = 0;
            }
        }
    }

    public void Active(float activeTime,float damageIncrease,bool isIncreaseDamage,float speedIncrease,bool isIncreaseSpeed,float percentCooldownAttack)
    {
        // A second activation while one is running is dropped: the boost does not stack and its
        // duration is not extended.
        if (_isRunning)
        {
            return;
        }
        //info start

        _isRunning = true;
        _activeTime = activeTime;
        DamageIncrease = damageIncrease;

        IsIncreaseAtackSpeed = isIncreaseSpeed;
        IsIncreaseDamage = isIncreaseDamage;

        AttackSpeedAnimationIncrease = speedIncrease;
        cooldownAttack = percentCooldownAttack;
        //handle increase damage
        if (IsIncreaseDamage)
        {
            // Example: defaultDamage 100 with damageIncrease 25 gives 100 * 1.25 = 125; the int
            // cast truncates, so 99 * 1.25 = 123.75 becomes 123.
            GetComponent<Character>().Data.AttackDamge = (int)(defaultDamage * (1 + DamageIncrease / 100.0f));
        }
        //handle ateack speed
        if (IsIncreaseAtackSpeed)
        {
            // Example: timeScale 1 with speedIncrease 50 gives 1.5, so animations play 50% faster.
            GetComponent<SkeletonAnimation>().timeScale = defaultAtackSpeed * (1 + AttackSpeedAnimationIncrease / 100);
            // The cooldown is divided rather than reduced by the percent. A default of 2 s at 100
            // becomes 2 / 2 = 1 s, and at 50 it becomes 2 / 1.5 ≈ 1.33 s.
            GetComponent<Character>().Data.CountDowntime = defaultCooldownAttack / (1+cooldownAttack/100.0f);
        }
    }
}
