/*
 * Single-target magnet skill. On every Nth Active call it picks the nearest non-Legendary ground
 * unit of the opposing side that is within MinLengthtoActive and past OffsetNotActive in front of
 * the caster. It then has that unit's MagnetSkillController pull it toward root. The stop point is
 * root's x offset by OffSetVector.x, mirrored for Enemy casters, and the target's current position
 * is recorded as where it returns to. Sound and effects are spawned right away and are not
 * destroyed here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MagnetSkillInTarget : SkillBaseController
{

    public float MinLengthtoActive;
    public float ActiveTime;
    public float DelayTimePush;
    public float Speed;
    public Transform root;


    /// <summary>
    /// Overwritten on every trigger, with null when no unit qualifies.
    /// </summary>
    public Transform target;

    public Vector3 OffsetNotActive;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (this.ActiveSkillPercent == 0)
        {
            return;
        }
        // Integer truncation turns the percentage into a call interval: 20 gives 5, so the pull
        // fires on every fifth call.
        this.TimetoActiveSkill = (int)(100 / this.ActiveSkillPercent);
        this.t++;

        if (t == TimetoActiveSkill)
        {
            this.t = 0;

            target = this.GetTarget(this.Target, kindOfEnemy);
            if (target == null)
            {
                return;
            }
            if (target.gameObject.tag == "Tower")
            {
                return;
            }
            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                // Player casters pull leftward and pass OffSetVector.x as the stop distance; Enemy
                // casters pull rightward and negate it.
                target.gameObject.GetComponent<MagnetSkillController>().Active(ActiveTime, Speed, Vector2.left, OffSetVector.x, root.position.x, DelayTimePush, target.position);
            }
            else
            {
                target.gameObject.GetComponent<MagnetSkillController>().Active(ActiveTime, Speed, Vector2.right, -OffSetVector.x, root.position.x, DelayTimePush, target.position);
            }
            if (this.audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position);
            }
            
            if (this.SkillEffect != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    Instantiate(SkillEffect, transform.position + this.OffSetVector, Quaternion.identity);
                }
                else
                {
                    Instantiate(SkillEffect, transform.position + this.OffSetVector, Quaternion.Euler(0, 180, 0));
                }    
            }
                
            if (SkillEffectOnTarget != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    Instantiate(SkillEffectOnTarget, target.position + this.OffSetVectorOnTarget, Quaternion.identity);
                }
                else
                {
                    Instantiate(SkillEffectOnTarget, target.position + this.OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                }    
            }
        }

    }

    /// <summary>
    /// Only the Ground list is searched, so the names in target are not used; the distance must be
    /// strictly below MinLengthtoActive.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> localEnemyTransList = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition["Ground"])
            {
                if (DistanceBetween(item.position, _tranform.position) < MinLengthtoActive)
                {
                    // Player casters take only units to their right beyond OffsetNotActive.x;
                    // Enemy casters use the mirrored test below.
                    if (item.position.x > (_tranform.position.x + OffsetNotActive.x) && (!item.GetComponent<Character>().Data.Type.Equals("Legendary")))
                    {
                        localEnemyTransList.Add(item);
                    }    
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition["Ground"])
            {
                if (DistanceBetween(item.position, _tranform.position) < MinLengthtoActive)
                {
                    if (item.position.x < (_tranform.position.x + OffsetNotActive.x) && ( !item.GetComponent<Character>().Data.Type.Equals("Legendary")))
                    {
                        localEnemyTransList.Add(item);
                    }    
                }
            }
        }
        if (localEnemyTransList.Count == 0)
        {
            return null;
        }
        else
        {
            localEnemyTransList = localEnemyTransList.OrderByDescending(unit => DistanceBetween(unit.position, _tranform.position)).ToList();
            // The descending sort leaves the nearest unit last.
            return localEnemyTransList.Last();
        }
    }

}
