/*
 * Turns its root into a projectile. On every TimetoActiveSkill-th call to Active, it picks the
 * nearest ground unit of the opposite side. It adds an ArrowBulletController to root with G and
 * Speed of 5, sets the bullet's _time to 1.5 and fires root at that unit's localPosition. It then
 * plays the sound and spawns the caster and target effects, rotated 180 degrees about Y for the
 * enemy side. Once fired, IsRun stays true, so later calls return at once.
 */
using System.Collections.Generic;
using System.Linq;
using MEC;
using UnityEngine;

public class RocketSkillInTarget : SkillBaseController
{
    public float Speed,ActiveTime;
    public Vector3 OffsetMagnet;
    public Transform root;
    private bool IsRun;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (IsRun) return;
        if (ActiveSkillPercent == 0) return;
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            Transform target = GetTarget(Target, kindOfEnemy);
            // The counter is already reset here, so with no ground unit found the next attempt
            // waits a full cycle.
            if (target == null) return;
            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                
                root.gameObject.AddComponent<ArrowBulletController>();
                root.GetComponent<ArrowBulletController>().G = 5;
                root.GetComponent<ArrowBulletController>().Speed = 5;
                root.GetComponent<BulletController>()._time = 1.5f;
                // Direction and side come from root's Character data, not from kindOfEnemy, and
                // both branches pass the same arguments.
                root.GetComponent<BulletController>()
                    .Fire(root.GetComponent<Character>().Data.Direction,
                        root.GetComponent<Character>().Data.KindofEnemy, root,
                        target.localPosition);
            }
            else
            {
                root.gameObject.AddComponent<ArrowBulletController>();// reuse back to Arrow 
                root.GetComponent<ArrowBulletController>().G = 5;
                root.GetComponent<ArrowBulletController>().Speed = 5;
                root.GetComponent<BulletController>()._time = 1.5f;
                root.GetComponent<BulletController>()
                    .Fire(root.GetComponent<Character>().Data.Direction,
                        root.GetComponent<Character>().Data.KindofEnemy, root,
                        target.localPosition);
                
                
            }
            
            IsRun = true;
            if (audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
            }
            if (SkillEffect != null)
            {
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

            
            if (SkillEffectOnTarget != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    Instantiate(SkillEffectOnTarget,target.position + OffSetVectorOnTarget,
                        Quaternion.identity);
                }
                else
                {
                    Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget,
                        Quaternion.Euler(0, 180, 0));
                }
            }
            
            
            
        }
    }

    /// <summary>
    /// Ignores the target list and reads only the "Ground" key; the Player side searches
    /// EnemyDataPosition and the Enemy side searches PlayerDataPosition.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = root;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            
            
            foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition["Ground"])
            {
                listTarget.Add(item);
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition["Ground"])
            {
                listTarget.Add(item);
            }
        }
        
        // Sorting farthest first and taking the last item yields the nearest unit by
        // localPosition, or null when the list is empty, as for any other kindOfEnemy.
        listTarget = listTarget.
            OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition))
            .ToList();
        
        return listTarget.LastOrDefault();
    }
}
