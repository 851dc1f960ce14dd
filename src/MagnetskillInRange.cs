/*
 * Area version of the magnet skill. On every Nth Active call it gathers all non-Legendary ground
 * units of the opposing side that are within GetTargetListRange and in front of the caster past
 * OffSetVectorOnTarget.x. Each one is pulled toward root through its MagnetSkillController. Sound
 * and the caster effect play once per trigger, and only when at least one unit was found; each
 * pulled unit gets its own on-target effect. Effects are not destroyed here.
 */
using System.Collections.Generic;
using UnityEngine;

public class MagnetskillInRange : SkillBaseController
{
    public float MinLengthtoActive;
    public float ActiveTime;
    public float DelayTimePush;
    public float Speed;
    public Transform root;



    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (this.ActiveSkillPercent == 0)
        {
            return;
        }
        this.TimetoActiveSkill = (int)(100 / this.ActiveSkillPercent);
        this.t++;

        if (t == TimetoActiveSkill)
        {
            this.t = 0;
            // An empty result skips the whole trigger, sound and effects included; t has already
            // been reset either way.
            List<Transform> target = new List<Transform>(GetListTarGet(this.Target, kindOfEnemy));
            if (target.Count > 0)
            {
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

                foreach (var item in target)
                {

                    // Tower-tagged units still count toward the non-empty check above, so sound
                    // and the caster effect play even when every found unit is skipped here.
                    if (item.gameObject.tag == "Tower")
                    {
                        continue;
                    }

                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        // Each unit returns to its own position at pull time. All units share the
                        // same stop point, root's x offset by OffSetVector.x, so several pulled
                        // units end on the same x.
                        item.gameObject.GetComponent<MagnetSkillController>().Active(ActiveTime, Speed, Vector2.left, OffSetVector.x, root.position.x, DelayTimePush, item.position);
                    }
                    else
                    {
                        item.gameObject.GetComponent<MagnetSkillController>().Active(ActiveTime, Speed, Vector2.right, -OffSetVector.x, root.position.x, DelayTimePush,item.position);
                    }

                    if (SkillEffectOnTarget != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            Instantiate(SkillEffectOnTarget, item.position + this.OffSetVectorOnTarget, Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(SkillEffectOnTarget, item.position + this.OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                        }    
                    }
                        
                }
            }
        }
    }
    /// <summary>
    /// Unlike the single-target version, the range test uses GetTargetListRange and the front test
    /// uses OffSetVectorOnTarget.x. Both comparisons are strict, only the Ground list is read, and
    /// an unmatched kind returns an empty list.
    /// </summary>
    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> localEnemyTransList = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition["Ground"])
            {
                if (DistanceBetween(item.position, _tranform.position) < GetTargetListRange)
                {
                    if (item.position.x > (_tranform.position.x + OffSetVectorOnTarget.x) && (!item.GetComponent<Character>().Data.Type.Equals("Legendary")))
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
                if (DistanceBetween(item.position, _tranform.position) < GetTargetListRange)
                {
                    if (item.position.x < (_tranform.position.x + OffSetVectorOnTarget.x) && (!item.GetComponent<Character>().Data.Type.Equals("Legendary")))
                    {
                        localEnemyTransList.Add(item);
                    }
                }
            }
        }
        return localEnemyTransList;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
