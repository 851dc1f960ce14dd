/*
 * A skill that fires on every Nth Active call, and only while root's health is at or below
 * PercentHpActiveSkill percent. When it fires, it passes the configured damage and speed boost to
 * root's DameWithHpReductionSkillController and plays the sound. It also shows SkillEffect on root
 * after DelayTimeActiveEffect and removes that effect shortly before the boost ends.
 * IsRealyHasEffect keeps a second effect instance from being scheduled while one is pending or
 * visible.
 */
using UnityEngine;
using MEC;

public class DameWithHpReductionSkillInTarget : SkillBaseController
{
    public float ActiveTime;
    [Tooltip("Min distance to active skill")]
    public float MinLengthtoActive;

    [Header("Setting")]
    public bool IsIncreaseDamage;
    [Range(0, 100)]
    public float PercentDamageIncrease;
    [Header("")]
    public bool IsIncreaseSpeed;
    [Range(0, 100)]
    public float PercentAttackSpeedAnimationIncrease;
    [Range(0, 100)]
    public float PercentCooldownAttack;
    [Header("")]
    public float DelayTimeActiveEffect;
    [Tooltip("%Hp will active skill")]
    [Range(0, 100)]
    public float PercentHpActiveSkill;
    /// <summary>
    /// The character whose health is checked; it must carry a DameWithHpReductionSkillController,
    /// and the effect is parented to it.
    /// </summary>
    public Character root;
    /// <summary>
    /// Set when an effect is scheduled and cleared when that effect is destroyed.
    /// </summary>
    private bool IsRealyHasEffect;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        // Guards the division below against a zero divisor.
        if (ActiveSkillPercent==0)
        {
            return;
        }
        // Example: ActiveSkillPercent 25 gives 100 / 25 = 4, so the skill fires on every 4th call;
        // 30 truncates to 3.
        TimetoActiveSkill = (int)(100/ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            // Health is compared as a percentage of maximum. PercentHpActiveSkill 100 lets the
            // skill fire at any health, while lower values require root to be damaged first.
            if (root.Data.CurrentHealth/root.Data.Health*100<=PercentHpActiveSkill)
            {
                // If a boost is already running, the controller ignores this call, but the sound
                // and effect below still proceed.
                root.GetComponent<DameWithHpReductionSkillController>().Active(ActiveTime, PercentDamageIncrease,
                        IsIncreaseDamage, PercentAttackSpeedAnimationIncrease, IsIncreaseSpeed, PercentCooldownAttack);

                if (audioClip != null)
                {
                    SoundManager.Instance.PlaySound(audioClip, transform.position);
                }

                if (SkillEffect != null && !IsRealyHasEffect)
                {
                    IsRealyHasEffect = true;

                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        try
                        {
                            // Timing example: with a delay of 0.5 s and an ActiveTime of 5 s, the
                            // effect is visible from 0.5 s to 5.4 s after activation.
                            Timing.CallDelayed(DelayTimeActiveEffect, ()=> {
                                var go = Instantiate(SkillEffect, transform.position+OffSetVector, Quaternion.identity);
                                go.name = "DameHpReduction";
                                // worldPositionStays true keeps the spawn position while the
                                // effect follows root from then on.
                                go.transform.SetParent(root.transform, true);
                                Timing.CallDelayed(ActiveTime-0.1f, () => {
                                    // Clearing the flag only here means a missed destroy would
                                    // block every later effect.
                                    IsRealyHasEffect = false;
                                    Destroy(go);

                                });
                            });

                        }
                        catch (System.Exception)
                        {
                        }
                        
                    }
                    else
                    {
                       
                        try
                        {
                            Timing.CallDelayed(DelayTimeActiveEffect, () => {
                                // Same as the player branch; Euler(0, 0, 0) is the identity
                                // rotation.
                                var go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
                                go.name = "DameHpReduction";
                                go.transform.SetParent(root.transform, true);
                                Timing.CallDelayed(ActiveTime - 0.1f, () => {
                                    IsRealyHasEffect = false;
                                    Destroy(go);

                                });
                            });

                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }

                if (SkillEffectOnTarget != null)
                {
                }

            }
           
        }
    }
}
