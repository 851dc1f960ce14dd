/*
 * Heals the single closest wounded character on the caster's own side within MinLengthtoActive, on
 * the counter cadence. GetTarget filters candidates the same way the range heal does, orders them
 * by distance and returns the nearest, or null if none qualify. Active then plays the passive
 * animation on a HealingHealSkillPassiveController found on this object or a parent, calls Revive
 * on the target, plays the sound and spawns caster and target effects. Those effects are neither
 * parented nor destroyed here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HealthSkillInTarGet : SkillBaseController
{
    public float PercentHealthRevive;
    public float MinLengthtoActive;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        else
        {
            // Same cadence as the other skills: ActiveSkillPercent 50 gives 2, so every second
            // call fires.
            TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
            t++;

            if (t == TimetoActiveSkill)
            {
                t = 0;
                Transform _target = GetTarget(Target, kindOfEnemy);
                // Null means no wounded character is in reach. The counter is already reset, so
                // this turn is used up without healing.
                if(_target == null)
                {
                    return;
                }
                // The animation is triggered before the heal itself, and it throws if no such
                // controller exists on this object or its parents.
                GetComponentInParent<HealingHealSkillPassiveController>().PlayAnimPassive();
                _target.gameObject.GetComponent<Health>().Revive(PercentHealthRevive, kindOfEnemy);
                if (audioClip != null) SoundManager.Instance.PlaySound(audioClip, transform.position);

                if (SkillEffect != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                    }
                    else
                    {
                        GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                    }
                }

                if (SkillEffectOnTarget != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        // The target effect is placed at the target's current position plus the
                        // offset and does not follow the target afterwards.
                        GameObject.Instantiate(SkillEffectOnTarget, _target.position + OffSetVectorOnTarget, Quaternion.identity);
                    }
                    else
                    {
                        GameObject.Instantiate(SkillEffectOnTarget, _target.position + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                    }
                }
            }
        }
    }

    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        // The caster's transform is cached for the distance sort below.
        Transform _tranform = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var nameTarget in target)
            {
                foreach (Transform character in Gamemanager.Instance.EnemyDataPosition[nameTarget])
                {
                    // Reach is set by this skill's own MinLengthtoActive, not by
                    // GetTargetListRange, and the comparison is strict.
                    if (DistanceBetween(transform.position, character.position) < MinLengthtoActive && character.gameObject.tag != "BuffSupporter" && character.GetComponent<Character>().Data.CurrentHealth != character.GetComponent<Character>().Data.Health)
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
                    if (DistanceBetween(transform.position, character.position) < MinLengthtoActive && character.gameObject.tag != "BuffSupporter" && character.GetComponent<Character>().Data.CurrentHealth != character.GetComponent<Character>().Data.Health)
                    {
                        listTarget.Add(character);
                    }
                }
            }
        }
        // An empty candidate list yields null, which Active treats as no cast.
        if (listTarget.Count == 0)
        {
            return null;
        }

        // Sorting descending and taking the last entry returns the smallest distance. Example:
        // distances 3, 1 and 2 sort to 3, 2, 1, so the unit at 1 is chosen. The sort is stable, so
        // among equal distances the last one added wins.
        listTarget = listTarget.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        return listTarget.Last();
    }

    private void Update()
    {
    }
}
