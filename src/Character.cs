/*
 * Unity component that ties a character's CharacterData to its physics body and skills. Start
 * caches the Rigidbody2D and sets the starting state, and SetUpSkill switches child skills on or
 * off by level.
 */
using System.Collections.Generic;
using UnityEngine;
using MEC;

public class Character : MonoBehaviour
{
    public CharacterData Data;
    
    public EnemySkillController EnemySkillController;

    private Rigidbody2D _rid;
    private Transform _transform;

    public void AddForce(Vector2 vec) {
        _rid.AddForce(vec);
    }

    public float IncreaseAttackDamgePercent;

    public void Update()
    {
        try
        {
            
        }
        catch (System.Exception)
        {
        }
    }
    
    private void Start()
    {
        // AddForce uses this cached body, so it works only after Start has run.
        _rid = GetComponent<Rigidbody2D>();
        if (Data.IdEnemy != 11 && Data.IdEnemy != 17)
        {
            Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
        }
        _transform = transform;
    }

    public void SetUpSkill(List<int> skillId,List<int> levelUpgradeSKill,int enemylevel)
    {
        EnemySkillController = this.GetComponentInChildren<EnemySkillController>();
        
        EnemySkillController.GetData();
        if (skillId.Count == 0 || levelUpgradeSKill.Count == 0)
        {
            return;
        }
           
        // levelUpgradeSKill is read at each index of skillId, so it must be at least as long; with
        // enemylevel 3 and levels [1, 5], skill one is activated and skill two is deactivated.
        for (int i = 0,listcount = skillId.Count; i <listcount ; i++)
        {
            if (enemylevel >= levelUpgradeSKill[i])
            {
                EnemySkillController.ActiveSkill(skillId[i],true);
            }
            else
            {
                EnemySkillController.ActiveSkill(skillId[i],false);
            }
        }
        EnemySkillController.ReGetdata();
    }
}
