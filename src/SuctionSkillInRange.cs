/*
 * Holds a Speed setting and leaves activation wholly to the base skill controller.
 */
using UnityEngine;

public class SuctionSkillInRange : SkillBaseController
{
    public float Speed;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        base.Active(kindOfEnemy);
    }
}
