/*
 * Gathers the SkillBaseController components under this object and drives them. GetData switches
 * them all off, ActiveSkill(int) switches one on or off by a 1-based id, and ActiveSkill(kind)
 * calls Active on each skill it finds.
 */
using MEC;

using UnityEngine;


public class EnemySkillController : MonoBehaviour
{
    public SkillBaseController[] Skill;

    public void GetData()
    {
        ReGetdata();
        for (int i = 0; i < Skill.Length; i++)
        {
            Skill[i].gameObject.SetActive(false);
        }
    }

    public void ActiveSkill(int skillId, bool Active = true)
    {
        // Id 0 means no skill; id 1 maps to Skill[0].
        if (skillId==0)
        {
            return;
        }
        Skill[skillId - 1].gameObject.SetActive(Active);
    }

    public void ReGetdata()
    {
         // GetComponentsInChildren without arguments skips inactive GameObjects, so after GetData
         // this refresh finds only the skills switched back on.
         Skill = GetComponentsInChildren<SkillBaseController>();
    }

    public void ActiveSkill(CharacterData.KindOfEnemy kindOfEnemy)
    {
        // Refreshing first means only the currently active skills get ticked.
        ReGetdata();
        for (int i = 0; i < Skill.Length; i++)
        {
            Skill[i].Active(kindOfEnemy);
        }
    }
}
