/*
 * Active only calls SkillBaseController.Active, whose body is empty.
 */
using MEC;
using UnityEngine;
using Firebase.Analytics;

public class RocketSkillInRange : SkillBaseController
{
    
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        base.Active(kindOfEnemy);
    }
    
    
    
}
