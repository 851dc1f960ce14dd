/*
 * Periodically gives the root character itself a stepwise speed buff, subject to a chance roll
 * each time it fires. Once the counter reaches its interval, Active checks
 * UltiGenerics.RandomMinTwice with RateActiveSkill. If that passes, it calls the root's
 * SpeedLinearSkillController with fixed per-step increases, plays sound, and schedules one "speed"
 * effect on the root. IsRealyHasEffect stops a second effect from being spawned while one is still
 * pending or alive.
 */
using MEC;
using UnityEngine;
public class SpeedLinearSkillInTarget : SkillBaseController
{
    public float ActiveTime;
    [Tooltip("Min distance to active skill")]
    public float MinLengthtoActive;
    [Header("Setting")]
    public float SpeedupIncrease;
    public float TimescaleAniamtionIncrease;
    public float DistanceTimeBettwenAttackBuff;
    public float DelayTimeActiveEffect;
    [Range(0,100)]
    public float RateActiveSkill;
    public Character root;
    /// <summary>
    /// Set when an effect is scheduled, and cleared only by the delayed callback that destroys that
    /// effect.
    /// </summary>
    bool IsRealyHasEffect = false;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent==0)
        {
            return;
        }
        TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            // The counter has already been reset, so a failed roll skips the whole interval.
            if(UltiGenerics.RandomMinTwice(RateActiveSkill))
            {
                ///Active skill
                root.GetComponent<SpeedLinearSkillController>().Active(ActiveTime, SpeedupIncrease, TimescaleAniamtionIncrease, DistanceTimeBettwenAttackBuff);

                ///PLay Sound
                if(audioClip != null)
                {
                    SoundManager.Instance.PlaySound(audioClip, transform.position);
                }

                ///Play Effect
                if (SkillEffect != null)
                {
                    if(!IsRealyHasEffect)
                    {
                        IsRealyHasEffect = true;
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            // The try covers only the scheduling call; the lambdas run on a later
                            // frame, outside it.
                            try
                            {
                                Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    var go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                                    go.name = "speed";
                                    go.transform.SetParent(root.transform);
                                    // The flag clears together with the Destroy, ActiveTime - 0.1
                                    // seconds after the effect appears.
                                    Timing.CallDelayed(ActiveTime - 0.1f, () =>
                                    {     IsRealyHasEffect = false;
                                        Destroy(go);
                                    });
                                });
                            }
                            catch(System.Exception e)
                            {
                                print(e.Message);
                            }
                        }
                        else
                        {
                            try
                            {
                                Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    // The enemy-side effect is spawned unrotated; instead, its
                                    // particle start rotation is set to -PI/2 radians, a quarter
                                    // turn.
                                    var go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
                                    go.name = "speed";
                                    go.transform.SetParent(root.transform);
                                    var _main = go.GetComponent<ParticleSystem>().main;
                                    _main.startRotation = -Mathf.PI / 2f;
                                    Timing.CallDelayed(ActiveTime - 0.1f, () =>
                                    {
                                        IsRealyHasEffect = false;
                                        Destroy(go);
                                    });
                                });
                            }
                            catch
                            {
                                
                            }
                        }
                    }
                }
            }
        }
    }

   
   
}
