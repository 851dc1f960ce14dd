/*
 * Speeds up a single unit: the one nearest the caster among those listed under the skill's tag
 * names, and only if it lies within MinLengthtoActive. Active uses the same counter scheme as the
 * other skills to decide when to fire. It then asks GetTarget for the nearest transform, calls
 * that unit's ExtraSpeedController, and plays sound plus the caster and target effects.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
public class ExtraSpeedInTarget : SkillBaseController
{
    public float SpeedUpTime;
    public float SpeedUpPercent;
    public float MinLengthtoActive;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent==0)
        {
            return;
        }
        // The interval is the percent turned into whole calls, truncated; for example, 20 percent
        // fires on every 5th call.
        TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            var target = GetTarget(Target, kindOfEnemy);
            // The counter has already been reset, so finding no candidates costs a full interval
            // before the next try.
            if (target == null)
            {
                return;
            }
            // This distance check also runs after the counter reset, so a target that is too far
            // away also waits out a whole interval.
            if(DistanceBetween(transform.position,target.position) > MinLengthtoActive)
            {
                return;
            }
            target.gameObject.GetComponent<ExtraSpeedController>().Active(SpeedUpTime, SpeedUpPercent);

            ///PlaySound
            if(audioClip != null)
            {
                SoundManager.Instance.PlaySound(audioClip, transform.position);
            }

            ///PlayEffect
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
    /// <summary>
    /// Gathers every transform listed under the given tags for the caster's own side, with no range
    /// limit, and returns null when there are none.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy )
    {
        var _transfrom = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var item in target)
            {
                foreach (var m in Gamemanager.Instance.EnemyDataPosition[item])
                {
                    listTarget.Add(m);
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var item in target)
            {
                foreach (var m in Gamemanager.Instance.PlayerDataPosition[item])
                {
                    listTarget.Add(m);
                }
            }
        }
        if (listTarget.Count == 0)
        {
            return null;
        }
        // Sorting farthest-first and taking the last element gives the nearest unit. This uses
        // localPosition, while Active's MinLengthtoActive check uses world position.
        listTarget = listTarget.OrderByDescending(unit => DistanceBetween(unit.localPosition,_transfrom.localPosition)).ToList();
        return listTarget.Last();
    }

}
