/*
 * Heals a limited number of wounded characters on the caster's own side within range, on the same
 * counter cadence as the other skills. GetListTarGet picks characters within GetTargetListRange
 * that are not tagged BuffSupporter and whose current health differs from their maximum. Active
 * keeps the first NumberReciveHealth of them, skips tower-tagged entries, and calls Health.Revive
 * on each remaining one. It then schedules a healing effect that is attached to each healed target
 * and destroyed after ActiveTime minus 0.1 s.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealthSkillInRange : SkillBaseController
{
    [Header ("Setting")]
    public float PercentHealthRevive;
    /// <summary>
    /// This is the cap on targets per cast. A value of 0 removes every candidate, so nobody is
    /// healed.
    /// </summary>
    public int NumberReciveHealth;
    public float DelayTimeActiveEffect;
    public float ActiveTime;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        else
        {
            // Example: ActiveSkillPercent 25 gives 4, so every fourth call to Active fires.
            TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
            t++;

            if (t == TimetoActiveSkill)
            {
                t = 0;

                // The candidates are copied into a fresh list, which is trimmed in place below.
                List<Transform> listTarget = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
                if (listTarget.Count > 0)
                {
                    if (NumberReciveHealth < listTarget.Count)
                    {
                        // Removing from the end keeps the lower indices valid. Example: 5
                        // candidates with a cap of 2 remove indices 4, 3 and 2, keeping the first
                        // two in search order.
                        for(int i = listTarget.Count - 1; i >= NumberReciveHealth; i--)
                        {
                            listTarget.RemoveAt(i);
                        }
                    }
                    // The sound plays only when at least one candidate was found.
                    if (audioClip != null) SoundManager.Instance.PlaySound(audioClip, transform.position);

                    foreach (Transform target in listTarget)
                    {
                        // Trimming happened before this check, so a tower-tagged entry still takes
                        // up one of the capped slots.
                        if (target.gameObject.tag == StaticDatagame.TowerTag)
                        {
                            continue;
                        }
                        target.gameObject.GetComponent<Health>().Revive(PercentHealthRevive, kindOfEnemy);
                        if (SkillEffectOnTarget != null)
                        {
                            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                            {
                                // Each foreach iteration has its own target variable, so every
                                // delayed callback attaches its effect to the right character.
                                MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    GameObject go = Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget, Quaternion.identity);
                                    // Passing true keeps the spawn position, and the effect then
                                    // follows the target.
                                    go.transform.SetParent(target, true);
                                    go.name = "Healing";

                                    // Example: ActiveTime 1 destroys the effect 0.9 s after it
                                    // spawns, which is DelayTimeActiveEffect + 0.9 s after the
                                    // cast.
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
                                    GameObject go = Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                                    go.transform.SetParent(target, true);
                                    go.name = "Healing";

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

    /// <summary>
    /// Searches the caster's own side: Enemy reads EnemyDataPosition and Player reads
    /// PlayerDataPosition, and any other kind returns an empty list. Distance must be strictly
    /// below GetTargetListRange, and the health test uses inequality, so fully healed characters
    /// are left out.
    /// </summary>
    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var nameTarget in target)
            {
                foreach (Transform character in Gamemanager.Instance.EnemyDataPosition[nameTarget])
                {
                    if (DistanceBetween(transform.position, character.position) < GetTargetListRange && character.gameObject.tag != "BuffSupporter" && character.GetComponent<Character>().Data.CurrentHealth != character.GetComponent<Character>().Data.Health)
                    {
                        listTarget.Add(character);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var nameTarget in target)
            {
                foreach (Transform character in Gamemanager.Instance.PlayerDataPosition[nameTarget])
                {
                    if (DistanceBetween(transform.position, character.position) < GetTargetListRange && character.gameObject.tag != "BuffSupporter" && character.GetComponent<Character>().Data.CurrentHealth != character.GetComponent<Character>().Data.Health)
                    {
                        listTarget.Add(character);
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
