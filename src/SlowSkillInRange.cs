/*
 * Slows every opposing unit within GetTargetListRange of the caster. Active counts calls like the
 * other skills and, on every TimetoActiveSkill-th call, rolls UltiGenerics.RandomMinTwice for
 * RateActiveSkillSlow. If the roll succeeds and there is at least one target, it plays the sound
 * and the caster effect once. It then starts each non-Tower target's SlowSkillController and,
 * after DelayTimeActiveEffect, attaches an effect named "Slow". That name lets SlowSkillController
 * remove the effect when the slow is cancelled or reapplied.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using MEC;

public class SlowSkillInRange : SkillBaseController
{
    public float MinLengthtoActive;
    public float ActiveTime;
    public Vector3 OffsetNotActiveSkill;
    public float SpeedSlowDecrease;
    [Header("Rate")][Range(0, 100)] public float RateActiveSkillSlow;
    public float DelayTimeActiveEffect;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0) return;
        // Example: ActiveSkillPercent 50 gives TimetoActiveSkill 2, so the roll happens on every
        // second call.
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            // The counter is already reset, so a failed roll waits a full cycle.
            if (!UltiGenerics.RandomMinTwice(RateActiveSkillSlow)) return;
            List<Transform> listTarget = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
            if (listTarget.Count > 0)
            {
                if (audioClip != null)
                {
                    Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
                }
                if (SkillEffect != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector,
                            Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector,
                            Quaternion.Euler(0, 180, 0));
                    }
                }
                foreach (Transform target in listTarget)
                {
                    // Towers get neither the slow nor its effect, but they still count toward the
                    // listTarget.Count check above.
                    if (target.gameObject.tag == "Tower")
                    {
                        continue;
                    }

                    // Both branches make the same call; only the effect rotation below depends on
                    // the side.
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                         target.gameObject.GetComponent<SlowSkillController>().Active(SpeedSlowDecrease,ActiveTime);
                    }
                    else
                    {
                         target.gameObject.GetComponent<SlowSkillController>().Active(SpeedSlowDecrease,ActiveTime);
                    }

                    if (SkillEffectOnTarget != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {
                                GameObject go = Instantiate(SkillEffectOnTarget,
                                    target.GetComponent<HealthBar>().HealthBarOffset + target.position +
                                    OffSetVectorOnTarget,
                                    Quaternion.identity);
                                // SetParent with true keeps the world position computed above
                                // while making the effect follow the target.
                                go.transform.SetParent(target, true);
                                go.name = "Slow";
                                // SlowSkillController does not destroy the effect on a normal
                                // timeout, so this timer does. It starts when the effect appears,
                                // so with DelayTimeActiveEffect 0.3 and ActiveTime 3 the effect
                                // shows from 0.3 s to 3.2 s after the cast, while the slow ends at
                                // about 3 s.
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
                                GameObject go = Instantiate(SkillEffectOnTarget,
                                    target.position + target.GetComponent<HealthBar>().HealthBarOffset + OffSetVectorOnTarget,
                                    Quaternion.Euler(0, 180, 0));
                                go.transform.SetParent(target, true);
                                go.name = "Slow";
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
    /// Replaces the base filter: there is no facing test, and the range check is inclusive, so a
    /// unit exactly GetTargetListRange away is slowed.
    /// </summary>
    protected override  List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform self = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string s in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition[s])
                {
                    if (DistanceBetween(item.position, self.position)<=GetTargetListRange )
                    {
                        listTarget.Add(item);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string s in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition[s])
                {
                    if (DistanceBetween(item.position,self.position)<=GetTargetListRange )
                    {
                        listTarget.Add(item);
                    }
                }
            }
        }
        
        return listTarget;
    }
}
