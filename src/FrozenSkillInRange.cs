/*
 * A skill that, after a RateFozen chance roll and on every Nth such call, freezes the
 * opposing-side units within GetTargetListRange whose tags are listed in Target. When it triggers
 * and finds units, it plays the sound and spawns SkillEffect at the caster without parenting it or
 * destroying it. After DelayTimeActiveEffect, each non-Tower unit is frozen through its
 * FrozenControllerCharacter. SkillEffectOnTarget is then attached at the unit's OffsetFrozenSkill
 * and removed 0.5 s before the freeze ends. The freeze call sits inside the SkillEffectOnTarget
 * check, so without that prefab no unit is frozen.
 */
using UnityEngine;
using System.Collections.Generic;
using MEC;

public class FrozenSkillInRange : SkillBaseController
{
    public float FrozenTime;
    public float DelayTimeActiveEffect;
    [HideInInspector]
    public List<Transform> targetList;
    [Range(0, 100)]
    public float RateFozen;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        // The roll comes before the counter, so failed rolls do not advance t. The effective
        // interval is therefore longer than TimetoActiveSkill calls.
        if (!UltiGenerics.RandomMinTwice(RateFozen))
        {
            return;
        }
        // Example: ActiveSkillPercent 25 gives 100 / 25 = 4 successful rolls per trigger.
        TimetoActiveSkill = (int)(100/ActiveSkillPercent);
        t++;
        if (t==TimetoActiveSkill)
        {
            
            t = 0;
            targetList = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
            if (targetList.Count > 0)
            {
                if (audioClip != null)
                {
                    SoundManager.Instance.PlaySound(audioClip, transform.position);
                }
                if (SkillEffect!=null)
                {
                    if (kindOfEnemy==CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffect, transform.position+ OffSetVector,
                            Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector,
                            Quaternion.Euler(0, 180, 0));
                    }
                    
                }
                foreach (var target in targetList)
                {
                    if (target.gameObject.tag == "Tower")
                    {
                        continue;
                    }
                    if (SkillEffectOnTarget!=null)
                    {
                        // Each lambda captures its own foreach variable, so every delayed call
                        // acts on its own unit.
                        Timing.CallDelayed(DelayTimeActiveEffect, () => {
                            // Unity's equality check treats a destroyed object as null, so units
                            // destroyed during the delay are skipped.
                            if (target == null)
                            {
                                return;
                            }
                            // Every non-Tower target must have a FrozenControllerCharacter, or
                            // this line throws.
                            target.gameObject.GetComponent<FrozenControllerCharacter>().Active(FrozenTime);
                            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                            {
                                var go = Instantiate(SkillEffectOnTarget, target.localPosition, Quaternion.identity);
                                go.name = "Frozen";
                                // worldPositionStays false, followed by setting localPosition,
                                // places the effect at OffsetFrozenSkill relative to the unit; the
                                // spawn position passed above is discarded.
                                go.transform.SetParent(target, false);
                                go.transform.localPosition = target.GetComponent<FrozenControllerCharacter>().OffsetFrozenSkill;
                                // Example: FrozenTime 3 removes the effect 2.5 s after it appears,
                                // half a second before the unit thaws.
                                Timing.CallDelayed(FrozenTime - 0.5f, () => {
                                    Destroy(go);
                                });
                            }
                            else
                            {
                                var go = Instantiate(SkillEffectOnTarget,
                               target.localPosition, Quaternion.Euler(0, 180, 0));
                                go.name = "Frozen";
                                go.transform.SetParent(target, false);
                                go.transform.localPosition = target.GetComponent<FrozenControllerCharacter>().OffsetFrozenSkill;
                                Timing.CallDelayed(FrozenTime - 0.5f, () => {
                                    Destroy(go);
                                });
                            }

                        });
                    }
                }
            }

        }
    }



    /// <summary>
    /// Targets come from the opposing side: a Player caster reads EnemyDataPosition. The range
    /// check is inclusive (&lt;=), unlike the strict check in DefenceInRange.
    /// </summary>
    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> list = new List<Transform>();
        if (kindOfEnemy==CharacterData.KindOfEnemy.Player)
        {
            foreach (var tag in target)
            {
                foreach (var c in Gamemanager.Instance.EnemyDataPosition[tag])
                {
                    if (DistanceBetween(c.position, _tranform.position)<= GetTargetListRange)
                    {
                        list.Add(c);
                    }
                }
            }
        }
        else  if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var tag in target)
            {
                foreach (var s in Gamemanager.Instance.PlayerDataPosition[tag])
                {

                    if (DistanceBetween(s.position, _tranform.position) <= GetTargetListRange)
                    {
                        list.Add(s);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Empty; freezing is driven only through Active.
    /// </summary>
    void Update()
    {
      
    }
}
