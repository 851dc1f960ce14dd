/*
 * Fires a gradual speed buff on every tagged unit within range of the caster. When the interval
 * derived from ActiveSkillPercent is reached, Active first splits the configured maximum speed and
 * animation increases into per-step amounts. It then gathers in-range targets, plays sound, and
 * hands each target's SpeedLinearSkillController the duration, the step amounts and the step
 * interval. Effects are spawned after DelayTimeActiveEffect through MEC timers, named "speed",
 * parented to the root or the target so they follow it, and destroyed shortly before the buff
 * ends.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using MEC;
public class SpeedLinearSkillInRange : SkillBaseController
{
    [Header("Setting")]
    public float ActiveTime;
    public float MaxSpeedUpInscrease;
    /// <summary>
    /// sự thúc đẩy dần dần tới khi spride đạt tối đa
    /// </summary>
    private float DistanceSpeedupIncrease;
    public float TimescaleAnimationIncrease;
    public float MaxTimescaleAnimation;
    private float DistanceTimescaleAniamtionIncrease;
    public float DistanceTimeBettwenAttackBuff;
    public float DelayTimeActiveEffect;
    /// <summary>
    /// root
    /// </summary>
    public Character root;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent==0)
        {
            return;
        }
        // The interval is truncated as in the other skills: 50 percent fires on every 2nd call.
        TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            ///Caculdate Increase Speed
            CaculateDistanceIncrease();

            var targets = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
            if (targets.Count > 0)
            {
                ///Play Sound
                if(audioClip != null)
                {
                    SoundManager.Instance.PlaySound(audioClip, transform.position);
                }
                ///Play Effect
                if (SkillEffect != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        // The outer CallDelayed creates the effect after DelayTimeActiveEffect.
                        // The inner CallDelayed removes it ActiveTime - 0.1 seconds after it
                        // appears.
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            var go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                            // The name "speed" is what SpeedLinearSkillController looks up with
                            // transform.Find to remove the effect when the buff is cut short.
                            go.name = "speed";
                            go.transform.SetParent(root.transform);
                            Timing.CallDelayed(ActiveTime - 0.1f, () =>
                            {
                                Destroy(go);
                            });
                        });
                    }
                    else
                    {
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            var go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                            go.name = "speed";
                            go.transform.SetParent(root.transform);
                            Timing.CallDelayed(ActiveTime - 0.1f, () =>
                            {
                                Destroy(go);
                            });
                        });
                    }
                }
                foreach (var target in targets)
                {
                    // A target whose buff is already running ignores this call, but it still gets
                    // a new effect below.
                    target.gameObject.GetComponent<SpeedLinearSkillController>().Active(ActiveTime, DistanceSpeedupIncrease, DistanceTimescaleAniamtionIncrease, DistanceTimeBettwenAttackBuff);
                    ///PLay Effect on target
                    if (SkillEffectOnTarget != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {
                                // This effect is placed at the target's health bar offset rather
                                // than at OffSetVectorOnTarget.
                                var go = Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position, Quaternion.identity);
                                go.name = "speed";
                                go.transform.SetParent(target.transform);
                                Timing.CallDelayed(ActiveTime - 0.1f, () =>
                                {
                                    Destroy(go);
                                });
                            });
                        }
                        else
                        {
                            Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {
                                var go = Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset, Quaternion.Euler(0, 180, 0));
                                go.name = "speed";
                                go.transform.SetParent(target.transform);
                                Timing.CallDelayed(ActiveTime - 0.1f, () =>
                                {
                                    Destroy(go);
                                });
                            });
                        }
                    }

                }
            }

        }
    }
    /// <summary>
    /// Uses the same strictly-closer-than-GetTargetListRange filter over the caster side's own
    /// lists: Enemy searches EnemyDataPosition, Player searches PlayerDataPosition.
    /// </summary>
    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        var _transfrom = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var item in target)
            {
                foreach (var m in Gamemanager.Instance.EnemyDataPosition[item])
                {
                    if (DistanceBetween(m.position, _transfrom.position) < GetTargetListRange)
                    {
                        listTarget.Add(m);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var item in target)
            {
                foreach (var m in Gamemanager.Instance.PlayerDataPosition[item])
                {
                    if (DistanceBetween(m.position, _transfrom.position) < GetTargetListRange)
                    {
                        listTarget.Add(m);
                    }
                }
            }
        }
        return listTarget;
    }
    void CaculateDistanceIncrease()
    {
        // The number of buff steps is MaxTimescaleAnimation divided by the step interval,
        // truncated, with a minimum of 1. For example, MaxTimescaleAnimation 2 and an interval of
        // 0.5 give 4 steps, and the animation then grows 0.5 percent per step.
        var _number = Mathf.Max(1, (int)(MaxTimescaleAnimation / DistanceTimeBettwenAttackBuff));
        // The per-step speed is truncated to a whole percent: MaxSpeedUpInscrease 30 over 4 steps
        // gives 7, not 7.5.
        DistanceSpeedupIncrease = (int)(MaxSpeedUpInscrease / _number);
        DistanceTimescaleAniamtionIncrease = MaxTimescaleAnimation / _number;
    }
}
