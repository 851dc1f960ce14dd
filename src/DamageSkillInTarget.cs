/*
 * Buffs the single nearest unit of the caster's own side every Nth call to Active, with N as 100
 * divided by ActiveSkillPercent and truncated. GetTarget ranks every unit under the Target keys by
 * distance. Active rejects the pick when it is farther than MinLengthtoActive. Otherwise it sets
 * that unit's IncreaseAttackDamgePercent and spawns the caster and target effects.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DamageSkillInTarget : SkillBaseController
{
    public float InceaseDamagePercent;
    public float MinLengthtoActive;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);

        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            Transform target = GetTarget(Target, kindOfEnemy);

            // The counter was already reset, so a missing or distant target uses up this firing.
            // This distance check uses world positions.
            if (target == null || DistanceBetween(transform.position, target.position) > MinLengthtoActive)
            {
                return;

            }

            // Assigned rather than added: 15 gives 0.15 and replaces any earlier value.
            target.gameObject.GetComponent<Character>().IncreaseAttackDamgePercent = InceaseDamagePercent / 100;

            if (audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position,false);
            }
            if (SkillEffect != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                }
                else
                {
                    Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                }

            }

            if (SkillEffectOnTarget != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget, Quaternion.identity);

                }
                else
                {
                    Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));

                }

            }

        }

    }

    protected virtual Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> TargetList = new List<Transform>();


        // As in DamageSkillInRange, an Enemy caster reads EnemyDataPosition and a Player caster
        // reads PlayerDataPosition.
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string item in target)
            {
                foreach (Transform tran in Gamemanager.Instance.EnemyDataPosition[item])
                {

                    TargetList.Add(tran);
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string item in target)
            {
                foreach (Transform tran in Gamemanager.Instance.PlayerDataPosition[item])
                {

                    TargetList.Add(tran);
                }
            }
        }

        // Units are sorted farthest first by localPosition, so LastOrDefault returns the nearest
        // unit, or null when no list had entries.
        TargetList = TargetList.OrderByDescending(unit => (DistanceBetween(unit.localPosition, _tranform.localPosition))).ToList();

        return TargetList.LastOrDefault();
    }


    void Update()
    {

    }
}
