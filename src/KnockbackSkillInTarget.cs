/*
 * Knockback skill cast by a character. On every Nth call to Active, with N taken from
 * ActiveSkillPercent and passed only if a random roll allows, it finds the nearest opposing unit
 * within GetTargetListRange. It then hands the push to that unit's KnockbackSkillController:
 * rightward when the caster is Player-side and leftward otherwise. Sound plays at once. The caster
 * and on-target effects appear after DelayTimeActiveEffect and are removed just before ActiveTime
 * ends.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class KnockbackSkillInTarget : SkillBaseController
{
    public float ActiveTime;
    [Tooltip("Min distance to active skill")]
    public float MinLengthtoActive;

    [Header("Setting")]
    public float SpeedKnockback;

    public float DistanceKnockback;

    public float DelayTimeActiveEffect;

    public float DelayTimeActiveSkill;

    [Range(0, 100)]
    public float RateActiveSkill;
    public Character root;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (this.ActiveSkillPercent == 0)
        {
            return;
        }
        // Integer truncation turns the percentage into a call interval: 25 gives 4, so the skill
        // fires on every fourth call, and 30 gives 3.
        this.TimetoActiveSkill = (int)(100 / this.ActiveSkillPercent);
        this.t++;

        // t counts calls since the last trigger and is reset here whether or not the random roll
        // below lets the skill go on.
        if (t == TimetoActiveSkill)
        {
            this.t = 0;
            if (!UltiGenerics.RandomMinTwice(RateActiveSkill)) return;

            Transform target = this.GetTarget(this.Target, kindOfEnemy);
            if (target == null)
            {
                return;
            }
            // Tower-tagged units can be chosen by GetTarget but are never knocked back.
            if(target.gameObject.tag == "Tower")
            {
                return;
            }
            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                // The target must carry a KnockbackSkillController; root and DelayTimeActiveSkill
                // are passed through to it.
                target.gameObject.GetComponent<KnockbackSkillController>().Active(ActiveTime, SpeedKnockback, Vector2.right, DistanceKnockback,root, DelayTimeActiveSkill);
            }
            else
            {
                target.gameObject.GetComponent<KnockbackSkillController>().Active(ActiveTime, SpeedKnockback, Vector2.left, DistanceKnockback, root,  DelayTimeActiveSkill);
            }
            if (this.audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position);
            }

            if (this.SkillEffect != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    // The effect is parented to root with its world position kept, so it follows
                    // the caster. It is destroyed 0.1 s before ActiveTime runs out: with a 2 s
                    // ActiveTime it lives 1.9 s after appearing.
                    MEC.Timing.CallDelayed(this.DelayTimeActiveEffect, () => {
                        GameObject go = Instantiate(SkillEffect, transform.position + this.OffSetVector, Quaternion.identity);
                        go.transform.SetParent(this.root.transform, true);
                        MEC.Timing.CallDelayed(this.ActiveTime -0.1f, () => { Destroy(go);});

                    });
                }
                else
                {
                    MEC.Timing.CallDelayed(this.DelayTimeActiveEffect, () => {
                        // Enemy-side casters get the effect rotated 180 degrees about Y to mirror
                        // it.
                        GameObject go = Instantiate(SkillEffect, transform.position + this.OffSetVector, Quaternion.Euler(0,180,0));
                        go.transform.SetParent(this.root.transform, true);
                        MEC.Timing.CallDelayed(this.ActiveTime -0.1f, () => { Destroy(go);});
                    });
                }
            }
            if (SkillEffectOnTarget != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    MEC.Timing.CallDelayed(this.DelayTimeActiveEffect, () => {
                        // Placed at the target's position plus its HealthBar offset and parented
                        // to the target, so it moves with the pushed unit; the target needs a
                        // HealthBar component.
                        GameObject go = Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position, Quaternion.identity);
                        go.transform.SetParent(target, true);
                        MEC.Timing.CallDelayed(this.ActiveTime - 0.1f, () => { Destroy(go);});
                    });
                }
                else
                {
                    MEC.Timing.CallDelayed(this.DelayTimeActiveEffect, () => {
                        GameObject go = Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset, Quaternion.Euler(0,180,0));
                        go.transform.SetParent(target, true);
                        MEC.Timing.CallDelayed(this.ActiveTime - 0.1f, () => { Destroy(go);});
                    });
                }
            }
        }

    }

    /// <summary>
    /// Gathers units from the opposing side's position lists, one list per name in target, within
    /// GetTargetListRange inclusive. Returns the nearest, or null when none qualifies or the kind
    /// is neither Player nor Enemy.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> localEnemyTransList = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string targetTemp in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition[targetTemp])
                {
                    if (DistanceBetween(item.position, _tranform.position) <= GetTargetListRange)
                    {
                        localEnemyTransList.Add(item);
                    }
                }

            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string targetTemp in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition[targetTemp])
                {
                    

                    if (DistanceBetween(item.position, _tranform.position) <= GetTargetListRange)
                    {
                        localEnemyTransList.Add(item);
                    }
                }

            }
        }
        if (localEnemyTransList.Count == 0)
        {
            return null;
        }
        else
        {
            localEnemyTransList = localEnemyTransList.OrderByDescending(unit => DistanceBetween(unit.position, _tranform.position)).ToList();
            // Sorting by descending distance leaves the closest unit last, so Last() returns the
            // nearest.
            return localEnemyTransList.Last();
        }
    }

}
