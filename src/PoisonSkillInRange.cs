/*
 * Area poison skill. Active counts calls and, once the count matches a period derived from
 * ActiveSkillPercent, rolls on PoisonRateActive. On success it collects every unit from the other
 * side's position list within GetTargetListRange and hands each one a poison through its
 * PoisonSkillController. The damage per tick comes from CaculateDamagePoison. Effects on targets
 * are spawned after DelayTimeActiveEffect through MEC Timing and named "Poison", which lets
 * PoisonSkillController find and remove them.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class PoisonSkillInRange : SkillBaseController
{
    public float MinLengthtoActive;
    public Vector3 OffsetNotActive;
    [Header("Setting")]
    public bool IsUseDameBaseReduction;
    [Range(0, 100)]
    public float PoisonRateActive;
    [Range(0, 100)]
    public float DamageReduction;
    public float ValuePoison;
    public float ActiveTime;
    public float DelayTimeActiveEffect;
    public float TimeBettwenTwicePoison;
    public Character root;
    /// <summary>
    /// This value is recomputed on each successful activation and passed by value to every target.
    /// A later change to root's attack therefore does not alter poisons already applied.
    /// </summary>
    private float damage;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        // This is the counter period. ActiveSkillPercent 25 gives 100 / 25 = 4, so every fourth
        // call goes through. A value of 30 gives 3.33, which truncates to 3.
        TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            // The roll happens only on a counter match, and t is already reset. A failed roll
            // therefore waits a full period before the next try.
            if (UltiGenerics.RandomMinTwice(PoisonRateActive))
            {
                damage = CaculateDamagePoison();
                List<Transform> closetransforms = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
                if (closetransforms.Count > 0)
                {
                    if (audioClip != null)
                    {
                        Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
                    }
                    if (SkillEffect != null)
                    {
                        // The caster's kind sets the effect's facing. Enemy keeps the identity
                        // rotation; any other kind is turned 180 degrees about Y.
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                        {
                            Instantiate(SkillEffect, transform.position + (OffSetVector), Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(SkillEffect, transform.position + (OffSetVector), Quaternion.Euler(0, 180, 0));
                        }
                    }
                    foreach (Transform target in closetransforms)
                    {
                        // Units tagged "Tower" are skipped here even though the range query can
                        // return them.
                        if(target.gameObject.tag == "Tower")
                        {
                            continue;
                        }
                        // The caster's kind is passed to the target's controller, with every kind
                        // other than Enemy forwarded as Player. Each target must carry a
                        // PoisonSkillController.
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                        {
                            target.gameObject.GetComponent<PoisonSkillController>().Active(ActiveTime, damage, CharacterData.KindOfEnemy.Enemy, TimeBettwenTwicePoison);
                        }
                        else
                        {
                            target.gameObject.GetComponent<PoisonSkillController>().Active(ActiveTime, damage, CharacterData.KindOfEnemy.Player, TimeBettwenTwicePoison);
                        }
                        if (SkillEffectOnTarget != null)
                        {
                            if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                            {
                                // Each lambda captures this iteration's target. The effect spawns
                                // at the target's position plus its health bar offset and
                                // OffSetVectorOnTarget. It is parented with its world position
                                // kept, so it follows the unit. It is destroyed 0.1 s before
                                // ActiveTime ends, so a 3 s poison shows the effect for 2.9 s
                                // after it appears.
                                Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    GameObject go = Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position + OffSetVectorOnTarget, Quaternion.identity);
                                    go.transform.SetParent(target, true);
                                    go.name = "Poison";
                                    Timing.CallDelayed(ActiveTime - 0.1f, () => Destroy(go));
                                });
                            }
                            else
                            {
                                Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    GameObject go = Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                                    go.transform.SetParent(target, true);
                                    go.name = "Poison";
                                    Timing.CallDelayed(ActiveTime - 0.1f, () => Destroy(go));
                                });
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Gathers units within GetTargetListRange, inclusive, from the other side's list: an Enemy
    /// caster reads PlayerDataPosition and a Player caster reads EnemyDataPosition. Each tag in
    /// target adds that tag's units. Any other kind returns an empty list, and a unit found under
    /// two tags is added twice.
    /// </summary>
    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> lstTransform = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string tag in target)
            {
                foreach (Transform unit in Singleton<Gamemanager>.Instance.PlayerDataPosition[tag])
                {
                    if (DistanceBetween(unit.position,_tranform.position) <= GetTargetListRange)
                    {
                        lstTransform.Add(unit);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string tag in target)
            {
                foreach (Transform unit in Singleton<Gamemanager>.Instance.EnemyDataPosition[tag])
                {
                    if (DistanceBetween(unit.position, _tranform.position) <= GetTargetListRange)
                    {
                        lstTransform.Add(unit);
                    }
                }
            }
        }
        return lstTransform;
    }

    /// <summary>
    /// With IsUseDameBaseReduction set, the damage is root's attack minus DamageReduction percent,
    /// truncated: attack 50 with reduction 30 gives 50 * 0.7 = 35. Otherwise ValuePoison is
    /// truncated, so 7.8 becomes 7.
    /// </summary>
    private int CaculateDamagePoison()
    {
        if (IsUseDameBaseReduction)
        {
            return (int)(root.Data.AttackDamge * (1 - (DamageReduction / 100)));

        }
        else
        {
            return (int)ValuePoison;
        }
    }
}
