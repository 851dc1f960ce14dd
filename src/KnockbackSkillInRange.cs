/*
 * Knocks back every character on the opposing side within GetTargetListRange, on the counter
 * cadence and a random roll. After both pass, it plays the sound and schedules a caster effect
 * attached to root. For each target that is not a tower, it starts that target's
 * KnockbackSkillController and schedules an effect at the target's health bar. Both effects appear
 * after DelayTimeActiveEffect and are destroyed ActiveTime minus 0.1 s later. The push itself
 * starts after DelayTimeActiveSkill.
 */
using System.Collections.Generic;
using UnityEngine;

public class KnockbackSkillInRange : SkillBaseController
{
   [Header ("Setting")]
    public float ActiveTime;
    public float DelayTimeActiveEffect;
    /// <summary>
    /// This delay is passed to each target's controller, which waits this long before the push
    /// begins.
    /// </summary>
    public float DelayTimeActiveSkill;
    public float SpeedKnockback;
    public float DistanceKnockback;
    [Range (0, 100)] public float RateActiveSkill;
    public Character root;

    public override void Active( CharacterData.KindOfEnemy kindOfEnemy)
    {
       if(ActiveSkillPercent==0)
       {
           return;
       }
       else
       {
           // Example: ActiveSkillPercent 20 gives 5, so every fifth call reaches the roll.
           TimetoActiveSkill = (int) (100/ActiveSkillPercent);
           t++;

           if(t == TimetoActiveSkill )
           {
               t = 0;
               // The roll follows the counter reset, so a failed roll still uses up the turn.
               if(UltiGenerics.RandomMinTwice(RateActiveSkill))
               {
                   List<Transform> listTarget = new List<Transform>(GetListTarGet(Target, kindOfEnemy));


                // With no targets in range, nothing happens, including the sound and the caster
                // effect.
                if (listTarget.Count > 0)
                {
                    if (audioClip != null) SoundManager.Instance.PlaySound(audioClip, transform.position);

                    if (SkillEffect != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {

                            MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {    
                            GameObject go = GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                            // root is read when the callback runs, not when it was scheduled.
                            go.transform.SetParent(root.transform, true);

                            MEC.Timing.CallDelayed(ActiveTime - 0.1f, () =>
                            {    
                                Destroy(go);

                            });
                            });
                        }
                        else
                        {

                         MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {   
                            GameObject go = GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                            go.transform.SetParent(root.transform, true);
                            MEC.Timing.CallDelayed(ActiveTime - 0.1f, () =>
                            {    
                                Destroy(go);
                            });
                            });
                        }
                    }

                    foreach (Transform target in listTarget)
                    {
                         // Tower-tagged objects are skipped, so only characters are pushed or
                         // decorated.
                         if (target.gameObject.tag == "Tower")
                        {
                            continue;
                        }
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            // The direction comes from the caster's side: player casts push
                            // targets right and enemy casts push left. ActiveTime sets both how
                            // long the push lasts and how long the effects live.
                            target.gameObject.GetComponent<KnockbackSkillController>().Active( ActiveTime, SpeedKnockback, Vector2.right, DistanceKnockback, root, DelayTimeActiveSkill);
                        }
                        else
                        {
                            target.gameObject.GetComponent<KnockbackSkillController>().Active( ActiveTime, SpeedKnockback, Vector2.left, DistanceKnockback, root,DelayTimeActiveSkill);
                        }

                        if (SkillEffectOnTarget != null)
                        {
                            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                            {
                                MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {   
                                    // The effect sits at the target's HealthBarOffset, so each
                                    // target needs a HealthBar component.
                                    GameObject go = GameObject.Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position, Quaternion.identity);
                                    go.transform.SetParent(target, true);
                                    MEC.Timing.CallDelayed(ActiveTime - 0.1f, () =>
                                    {   
                                        Destroy(go);
                                    });
                                });
                            }
                            else
                            {
                                MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {   
                                    GameObject go = GameObject.Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset, Quaternion.Euler(0, 180, 0));
                                    go.transform.SetParent(target, true);
                                    MEC.Timing.CallDelayed(ActiveTime - 0.1f, () =>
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
       }
    }
    /// <summary>
    /// Player casters search EnemyDataPosition and enemy casters search PlayerDataPosition, so only
    /// the opposing side is collected. Any other kind returns an empty list. The range check is
    /// inclusive.
    /// </summary>
    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var nameTarget in target)
            {
                foreach (Transform character in Gamemanager.Instance.EnemyDataPosition[nameTarget])
                {
                    if (DistanceBetween(character.position, _tranform.position) <= GetTargetListRange)
                    {
                        listTarget.Add(character);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var nameTarget in target)
            {
                foreach (Transform character in Gamemanager.Instance.PlayerDataPosition[nameTarget])
                {

                    if (DistanceBetween(character.position, _tranform.position) <= GetTargetListRange)
                    {
                        listTarget.Add(character);
                    }

                }
            }
        }
        return listTarget;
    }

}
