/*
 * Overrides Active with an empty body, so triggering this skill does nothing.
 */
using UnityEngine;
using Firebase.Analytics;

public class SlowSkillInTarget : SkillBaseController
{
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        
    }
}
