/*
 * Revives a unit of the same kind as kindOfEnemy, unlike SkillBaseController, which searches the
 * opposite side. On every TimetoActiveSkill-th call to Active, and only if
 * UltiGenerics.RandomMinTwice passes for RevivalRateActive, it picks a random nearby unit and
 * hands a revival buff to that unit's RevivalSkillController. It then plays the sound and the
 * caster effect. After DelayTimeActiveEffect it parents an effect named "revival" to the target,
 * and RevivalSkillController looks up that name to destroy it. Once a target is found, IsActive
 * stays true, so later calls return at once.
 */
using System.Collections.Generic;
using System.Linq;
using static EnemyStates;
using UnityEngine;
using MEC;
public class RevialSkillInTarget : SkillBaseController
{
    [Header("Setting")] public float ActiveTime;
    public float MinLengthtoActive;
    public Vector3 OffsetNotActive;
    [Range(0,100)]public float RevivalRateActive;
    [Range(0, 100)] public float HeathReduction;
    public float DelayTimeActiveEffect;
    private bool IsActive;
    public Character root;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (IsActive) return;
        // Zero disables the skill and also keeps the division below from running.
        if (ActiveSkillPercent == 0) return;
        // Example: ActiveSkillPercent 25 gives TimetoActiveSkill 4, so the roll happens on every
        // fourth call; the cast truncates, so 30 gives 3.
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill )
        {
            t = 0;
            // The counter is reset before the roll, so a failed roll waits a full cycle again.
            if (!UltiGenerics.RandomMinTwice(RevivalRateActive)) return;
            Transform target = GetTarget(Target, kindOfEnemy);
            if (target != null)
            {
                IsActive = true;
                if (audioClip != null)
                {
                    Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
                }

                if (SkillEffect != null)
                {
                    // Player-side effects keep the identity rotation; enemy-side effects are
                    // turned 180 degrees about Y.
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector,
                            Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector,
                            Quaternion.Euler(0, 180, 0));
                    }
                }

                target.gameObject.GetComponent<RevivalSkillController>().Active(ActiveTime,HeathReduction,kindOfEnemy);
                if (SkillEffectOnTarget != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        // The lambda reads the target's position and HealthBarOffset when the
                        // delay expires, and SetParent with true keeps that world position while
                        // making the effect follow the target.
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            GameObject go = Instantiate(SkillEffectOnTarget,
                                target.GetComponent<HealthBar>().HealthBarOffset +
                                target.position + OffSetVectorOnTarget,
                                Quaternion.identity);
                            go.name = "revival";
                            go.transform.SetParent(target, true);
                        });
                    }
                    else
                    {
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            GameObject go = Instantiate(SkillEffectOnTarget,
                                target.position +
                                target.GetComponent<HealthBar>().HealthBarOffset +
                                OffSetVectorOnTarget,
                                Quaternion.Euler(0, 180, 0));
                            go.name = "revival";
                            go.transform.SetParent(target, true);
                        });
                    }
                }
                

            }
        }
    }

    /// <summary>
    /// Collects units, across every key in target, that are closer than MinLengthtoActive (strict,
    /// x and y only), excluding root itself and anything tagged StaticDatagame.TowerTag; returns
    /// null when none qualify.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string s in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition[s])
                {
                    if (DistanceBetween(_tranform.position, item.position) < MinLengthtoActive&&
                        item != root.transform && item.gameObject.tag != StaticDatagame.TowerTag)
                    {
                        listTarget.Add(item);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string s in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition[s])
                {
                    if (DistanceBetween(_tranform.position, item.position) < MinLengthtoActive &&
                        item != root.transform && item.gameObject.tag != StaticDatagame.TowerTag)
                    {
                        listTarget.Add(item);
                    }
                }
            }
        }

        if (listTarget.Count == 0)
        {
            return null;
        }
        
        listTarget = listTarget.
            OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition))
            .ToList();
        // Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count-1
        // and each candidate is equally likely whatever the order above.
        int index = Random.Range(0, listTarget.Count);
        return listTarget[index];
    }
    
    
}
