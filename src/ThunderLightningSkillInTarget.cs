/*
 * Lightning skill variant with no behavior of its own: activation and target lookup both defer to
 * SkillBaseController.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class ThunderLightningSkillInTarget : SkillBaseController
{
	public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
	{
		base.Active(kindOfEnemy);
	}
	protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
	{
		return base.GetTarget(target, kindOfEnemy);
	}
}
