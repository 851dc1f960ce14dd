/*
 * Single-target buff skill. After the call-count throttle and a roll on RateActiveSkill, it picks
 * one random non-tower unit other than root, within MinLengthtoActive, from the list matching the
 * caster's kind. It buffs that unit through its PowerfulSkillController. Sound and the caster
 * effect play only when a unit was found. The on-target effect is spawned after
 * DelayTimeActiveEffect and named "powerful", and that name lets PowerfulSkillController find and
 * destroy it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MEC;

public class PowerfulSkillInTarget : SkillBaseController
{
    [Header("Setting")]
    public float MinLengthtoActive;
    public float ActiveTime;
    public Vector3 OffsetNotActive;
    [Range(0, 100)]
    public float RateActiveSkill;
    [Range(0, 100)]
    public float IncreaseDamageRate;
    [Range(0, 100)]
    public float IncreaseMoveSpeed;
    [Range(0, 100)]
    public float IncreaseAttackSpeed;
    [Header("Increase")]
    public bool isIncreaseDame;
    public bool isIncreaseMoveSpeed;
    public bool isincreaseAttackSpeed;
    public float DelayTimeActiveEffect;
    public Character root;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        // ActiveSkillPercent 10 gives a period of 10. Nine calls only count, and the tenth resets
        // t and rolls.
        TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            if (UltiGenerics.RandomMinTwice(RateActiveSkill))
            {
                Transform target = GetTarget(Target, kindOfEnemy);
                if (target != null)
                {
                    if (audioClip != null)
                    {
                        Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
                    }
                    if (SkillEffect != null)
                    {
                        // The caster effect is spawned unparented. Enemy keeps the identity
                        // rotation, and other kinds are turned 180 degrees about Y.
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                        {
                            Instantiate(SkillEffect, transform.position + (OffSetVector), Quaternion.identity);

                        }
                        else
                        {
                            Instantiate(SkillEffect, transform.position + (OffSetVector), Quaternion.Euler(0, 180, 0));
                        }
                    }
                    // The caster's own kind and all rates and flags pass through unchanged. The
                    // chosen unit must carry a PowerfulSkillController.
                    target.gameObject.GetComponent<PowerfulSkillController>().Active(ActiveTime, IncreaseDamageRate, kindOfEnemy, IncreaseMoveSpeed, IncreaseAttackSpeed,isIncreaseDame,isIncreaseMoveSpeed,isincreaseAttackSpeed);
                    if (SkillEffectOnTarget != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                        {
                            Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {
                                // Unlike PowerfulSkillInRange, OffSetVectorOnTarget is added on
                                // top of the health bar offset. The position is read when the
                                // delay ends.
                                GameObject go = Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position + OffSetVectorOnTarget, Quaternion.identity);
                                go.name = "powerful";
                                go.transform.SetParent(target, true);
                            });

                        }
                        else
                        {
                            Timing.CallDelayed(DelayTimeActiveEffect, () =>
                            {
                                GameObject go = Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                                go.name = "powerful";
                                go.transform.SetParent(target, true);
                            });

                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The range here is MinLengthtoActive, strict and measured from this transform, rather than
    /// GetTargetListRange. Root and towers are excluded. Returns null when no unit qualifies.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> lstTransform = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string tag in target)
            {
                foreach (Transform unit in Singleton<Gamemanager>.Instance.EnemyDataPosition[tag])
                {
                    if (DistanceBetween(transform.position, unit.position) < MinLengthtoActive && unit != root.transform&& unit.gameObject.tag != StaticDatagame.TowerTag)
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
                foreach (Transform unit in Singleton<Gamemanager>.Instance.PlayerDataPosition[tag])
                {
                    if (DistanceBetween(transform.position, unit.position) < MinLengthtoActive && unit != root.transform && unit.gameObject.tag != StaticDatagame.TowerTag)
                    {
                        lstTransform.Add(unit);
                    }
                }
            }
        }
        if (lstTransform.Count == 0)
        {
            return null;
        }
        lstTransform = lstTransform.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        // Random.Range with int bounds excludes the maximum, so index runs from 0 to Count - 1.
        // With three candidates, each has a one in three chance.
        int index = Random.Range(0, lstTransform.Count);
        return lstTransform[index];

    }
}
