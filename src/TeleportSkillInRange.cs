/*
 * Teleport skill variant that adds nothing of its own: both activation and the target-list lookup
 * pass straight to SkillBaseController.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class TeleportSkillInRange : SkillBaseController
{
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
		base.Active(kindOfEnemy);
	}
	protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        return base.GetListTarGet(target, kindOfEnemy);
    }
}
