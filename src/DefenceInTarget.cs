/*
 * A skill that, on every Nth Active call and after a RateActive chance roll, gives timed defence
 * to a single same-side unit: the nearest one under the Target tags. It does nothing if that unit
 * is farther than MinLengthtoActive. Otherwise the unit's DefenceController is activated and the
 * sound plays. SkillEffect is attached to root and SkillEffectOnTarget to the unit, each named
 * "defence" and destroyed after DefenceTime.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using MEC;


public class DefenceInTarget : SkillBaseController
{
    public float DefenceTime;
    public float MinLengthtoActive;
    [Header("Setting")]
    [Range(0, 100)]
    public float RateActive;
    public Character root;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        // Example: ActiveSkillPercent 50 gives 100 / 50 = 2, so the skill is considered on every
        // 2nd call.
        TimetoActiveSkill = (int)(100/ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            // Rolled after the counter resets, so a failed roll costs a full interval.
            if (!UltiGenerics.RandomMinTwice(RateActive)) return;
            var target = GetTarget(Target, kindOfEnemy);
            // Both checks stop everything that follows, including the sound. A distance exactly
            // equal to MinLengthtoActive still passes.
            if (target == null || DistanceBetween(transform.position,target.position)>MinLengthtoActive)
            {
                return;
            }

            // Towers are not filtered here, so the chosen unit must have a DefenceController or
            // this line throws.
            target.gameObject.GetComponent<DefenceController>().Active(DefenceTime);
            if (audioClip!=null)
            {
                SoundManager.Instance.PlaySound(audioClip, transform.position);
            }
            if (SkillEffect!=null)
            {
                if (kindOfEnemy==CharacterData.KindOfEnemy.Player)
                {
                   var go= Instantiate(SkillEffect, transform.position+OffSetVector , Quaternion.identity);
                    go.transform.SetParent(root.transform, true);
                    go.name = "defence";
                    Timing.CallDelayed(DefenceTime, () => {
                        Destroy(go);
                    });
                }
                else {
                   var go= Instantiate(SkillEffect, transform.position+OffSetVector, Quaternion.Euler(0, 180, 0));
                    go.transform.SetParent(root.transform, true);
                    go.name = "defence";
                    Timing.CallDelayed(DefenceTime, () => {
                        Destroy(go);
                    });
                }
            }
            if (SkillEffectOnTarget!=null)
            {
               
                if (kindOfEnemy==CharacterData.KindOfEnemy.Player)
                {
                    var go=Instantiate(SkillEffectOnTarget, target.position+OffSetVectorOnTarget, Quaternion.identity);
                    go.transform.SetParent(target, true);
                    go.name = "defence";
                    // Destroyed after the same DefenceTime the DefenceController runs for, so the
                    // effect and the status end together.
                    Timing.CallDelayed(DefenceTime, () => {
                        Destroy(go);
                    });
                }
                else
                {
                    var go=Instantiate(SkillEffectOnTarget, target.position+OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                    go.transform.SetParent(target, true);
                    go.name = "defence";
                    Timing.CallDelayed(DefenceTime, () => {
                        Destroy(go);
                    });
                }
               
            }

        }
    }
    /// <summary>
    /// Collects every same-side unit under the given tags, with no range limit. It sorts them by
    /// descending distance and returns the last one, which is the nearest. Example: distances 5, 2,
    /// 8 sort to 8, 5, 2 and the result is the unit at 2. An empty list returns null. Distances
    /// here use localPosition, while Active measures with world position.
    /// </summary>
    protected virtual Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> list = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var tag in target)
            {
                foreach (var c in Gamemanager.Instance.EnemyDataPosition[tag])
                {
                    list.Add(c);
                }
            }
        }
        else
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var tag in target)
            {
                foreach (var s in Gamemanager.Instance.PlayerDataPosition[tag])
                {
                    list.Add(s);
                }
            }
        }
        list = list.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        return list.LastOrDefault();
    }
    /// <summary>
    /// Empty; the skill is driven entirely through Active.
    /// </summary>
    void Update()
    {
    }
}
