/*
 * Buffs units of the caster's own side near it every Nth call to Active, where N is 100 divided by
 * ActiveSkillPercent and truncated. It acts only when at least one unit is in range. It then plays
 * a sound, spawns a caster effect, and sets each unit's IncreaseAttackDamgePercent, spawning an
 * effect on each.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageSkillInRange : SkillBaseController
{
    public float InceaseDamagePercent;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);

        t++;
        if (t == TimetoActiveSkill)
        {
            // The counter resets before the search, so a firing with nobody in range is still used
            // up.
            t = 0;
            List<Transform> targetList = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
            if (targetList.Count > 0)
            {
                if (audioClip != null)
                {
                    Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position,false);
                }
                if (SkillEffect != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);

                    }
                    else
                    {
                        // Enemy-side effects are flipped 180 degrees around Y.
                        Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));

                    }

                }
                foreach (Transform tran in targetList)
                {
                    // Assigns rather than adds: 20 becomes 0.2, and a later activation overwrites
                    // the value instead of stacking.
                    tran.gameObject.GetComponent<Character>().IncreaseAttackDamgePercent = InceaseDamagePercent / 100;

                    if (SkillEffectOnTarget != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            Instantiate(SkillEffectOnTarget, tran.position + OffSetVectorOnTarget, Quaternion.identity);

                        }
                        else
                        {
                            Instantiate(SkillEffectOnTarget, tran.position + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));

                        }

                    }

                }



            }
        }

    }

    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform ourPosition = transform;
        List<Transform> listLookFor = new List<Transform>();

        // Unlike the anti-damage and bomb searches, an Enemy caster reads EnemyDataPosition and a
        // Player caster reads PlayerDataPosition, so the buff lands on its own side. The range
        // test is strict.
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string item in target)
            {
                foreach (Transform tran in Gamemanager.Instance.EnemyDataPosition[item])
                {
                    if (DistanceBetween(tran.position, ourPosition.position) < GetTargetListRange)
                    {
                        listLookFor.Add(tran);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string item in target)
            {
                foreach (Transform tran in Gamemanager.Instance.PlayerDataPosition[item])
                {
                    if (DistanceBetween(tran.position, ourPosition.position) < GetTargetListRange)
                    {
                        listLookFor.Add(tran);
                    }
                }
            }
        }

        return listLookFor;
    }
    void Update()
    {

    }
}
