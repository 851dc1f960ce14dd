/*
 * Passive skill helper that picks the closest unit of a given side within MinLengthtoActive of
 * this object. GetTarget reads the Gamemanager position lists for each key in target, filters
 * them, and returns one Transform, or null when nothing qualifies.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HealingHealSkillPassiveController : SkillPassiveBaseController
{

    [Tooltip("Same value properti MinLenghtActive Of Skill HealthTarget")]
    public float MinLengthtoActive;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
       
    }

    public Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        var _tranform = transform;
        List<Transform> targets = new List<Transform>();
        // Enemy reads EnemyDataPosition and Player reads PlayerDataPosition, so the search stays
        // on the given side. Any other kind leaves the list empty and returns null, and each key
        // in target must exist in the dictionary.
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var item in target)
            {
                var targetsByPosition = Singleton<Gamemanager>.Instance.EnemyDataPosition[item];
                foreach (var unit in targetsByPosition)
                {
                    // Units tagged BuffSupporter or with the tower tag are never chosen.
                    if (unit.gameObject.tag != "BuffSupporter" && unit.gameObject.tag != StaticDatagame.TowerTag
                        && DistanceBetween(transform.position, unit.position) < MinLengthtoActive)
                    {
                        targets.Add(unit);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var item in target)
            {
                var targetsByPosition = Singleton<Gamemanager>.Instance.PlayerDataPosition[item];
                foreach (var unit in targetsByPosition)
                {
                    if (unit.gameObject.tag != "BuffSupporter" && unit.gameObject.tag != StaticDatagame.TowerTag
                        && DistanceBetween(transform.position, unit.position) < MinLengthtoActive)
                    {
                        targets.Add(unit);
                    }
                }
            }
        }
        if (targets.Count == 0)
        {
            return null;
        }
        // Sorting farthest first and then taking the last element gives the closest unit, measured
        // on localPosition.
        targets = targets.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        return targets.Last();

    }
}
