/*
 * Periodically speeds up every tagged unit within range of the caster. Each call to Active
 * advances a counter kept in the base class, and the skill fires only when that counter reaches
 * the interval derived from ActiveSkillPercent. On firing, GetListTarGet collects in-range
 * transforms from the Gamemanager position lists. If any are found, sound and a caster effect play
 * once, and each target's ExtraSpeedController receives SpeedUpTime and SpeedUpPercent along with
 * its own effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExtraSpeedInRange : SkillBaseController
{
    public float SpeedUpTime;
    public float SpeedUpPercent;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        // A zero percent means the skill never fires, and returning here also keeps the division
        // below from running.
        if (ActiveSkillPercent==0)
        {
            return;
        }
        // Turns the percent into a whole number of calls, truncated: 25 percent gives every 4th
        // call, while 30 percent gives 100/30 = 3.33, so every 3rd call.
        TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
        t++;
        // The counter goes back to zero on firing, so the skill repeats every TimetoActiveSkill
        // calls.
        if (t == TimetoActiveSkill)
        {
            t = 0;
            var targets = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
            // Sound and effects play only when at least one unit was found in range.
            if (targets.Count > 0)
            {

                ///PlaySound
                if(audioClip != null)
                {
                    SoundManager.Instance.PlaySound(audioClip, transform.position);
                }
                ///PlayEffect
                if (SkillEffect != null)
                {
                    // Player casters keep the prefab's own rotation; any other side gets the
                    // effect turned 180 degrees about Y.
                    if(kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                    }
                }
                foreach (var target in targets)
                {
                    target.gameObject.GetComponent<ExtraSpeedController>().Active(SpeedUpTime, SpeedUpPercent);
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
        }
    }

    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        // Enemy casters search EnemyDataPosition and Player casters search PlayerDataPosition,
        // once for each tag name in the list. A unit counts only when it is strictly closer than
        // GetTargetListRange, and any other kind of caster gets an empty list.
        var _transfrom = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var item in target)
            {
                foreach (var m in Gamemanager.Instance.EnemyDataPosition[item])
                {
                    if (DistanceBetween(m.position,_transfrom.position) < GetTargetListRange)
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
    private void Update()
    {
    }

}
