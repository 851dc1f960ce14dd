/*
 * Base class for triggered skills. It holds the tuning fields and the counter pair that subclasses
 * use to act only on every Nth Active call. It also provides target lookups over Gamemanager's
 * position lists, keyed by the names in Target. For the Player side, both lookups read
 * EnemyDataPosition, and for the Enemy side PlayerDataPosition; any other kind gets nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillBaseController : MonoBehaviour
{
    public float ActiveSkillPercent;
    public Vector3 OffSetVectorOnTarget;
    public Vector3 OffSetVector;
    public GameObject SkillEffectOnTarget;
    public GameObject SkillEffect;
    public AudioClip audioClip;
    public float GetTargetListRange;
    /// <summary>
    /// Subclasses recompute TimetoActiveSkill from ActiveSkillPercent, and t counts calls toward
    /// it.
    /// </summary>
    protected int TimetoActiveSkill, t;
    protected List<string> Target = new List<string> {"Fly", "Ground"};
    public virtual void Active(CharacterData.KindOfEnemy kindOfEnemy){}

    protected virtual Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string s in target)
            {
                listTarget.AddRange(Singleton<Gamemanager>.Instance.EnemyDataPosition[s]);
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string s in target)
            {
                listTarget.AddRange(Singleton<Gamemanager>.Instance.PlayerDataPosition[s]);
            }
        }
        
        // Farthest first, so LastOrDefault returns the nearest unit, or null if none were found.
        listTarget = listTarget.
            OrderByDescending(unit => DistanceBetween(unit.position, _tranform.position))
            .ToList();
        
        return listTarget.LastOrDefault();
    }
    
    
    protected virtual List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform self = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string s in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition[s])
                {
                    if (DistanceBetween(item.position, self.position)<GetTargetListRange )
                    {
                        // Keeps only units beyond the caster's x plus the offset: to the right for
                        // the Player side, to the left for the Enemy side; units exactly at the
                        // range or the boundary are excluded.
                        if (item.position.x >
                            self.position.x + OffSetVectorOnTarget.x)
                        {
                            listTarget.Add(item);
                        }
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string s in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition[s])
                {
                    if (DistanceBetween(item.position, self.position)<GetTargetListRange )
                    {
                        if (item.position.x <
                            self.position.x + OffSetVectorOnTarget.x)
                        {
                            listTarget.Add(item);
                        }
                    }
                }
            }
        }
        
        return listTarget;
    }

    /// <summary>
    /// Vector3 arguments convert to Vector2 and drop z; for example, (3,4,9) and (0,0,0) are 5
    /// apart.
    /// </summary>
    public float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }
}
