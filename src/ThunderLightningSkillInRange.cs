/*
 * Lightning skill that, on a counted cadence, finds the nearest opposing unit in range plus a
 * second unit for the chain, then hands both to the caster's ThunderLightningSkillController.
 * GetTarget stores the second unit in target2 as a side effect, so it must run before the
 * controller call in Active. Start and on-target effects are spawned after DelayTimeActiveEffect
 * and destroyed shortly before ActiveTime ends, and the skill keeps firing each cycle.
 */
using DigitalRuby.ThunderAndLightning;
using MEC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ThunderLightningSkillInRange : SkillBaseController
{
    [Header("Setting")]
    public float ActiveTime;
    public float DelayTimeActive;
    public float TimeFrozen;
    public float DelayTimeActiveEffect;
    public float RateCastingAttack;
    [Header("Setting Beffore Active")]
    public float DistanceAffect;
    public int CountObjectAffect;
    public float DameReductionAffect;
    public GameObject ThunderLightning;
    public Character root;
    public GameObject Lightning;
	/// <summary>
	/// Second chain target, set by GetTarget each time it finds a unit.
	/// </summary>
	Transform target2;
	public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
	{
		if (ActiveSkillPercent == 0)
		{
			return;
		}
		// Fires on every (int)(100 / ActiveSkillPercent)-th call, for example every fourth call
		// with 25; t is reset whether or not a target is found.
		TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
		t++;
		if (t == TimetoActiveSkill)
		{
			t = 0;
			Transform target = GetTarget(Target, kindOfEnemy);
			if (target != null)
			{
				if (audioClip != null)
				{
					Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
				}
				if (SkillEffect != null)
				{
					// The start effect is parented to root and removed 0.15 s before ActiveTime
					// elapses.
					if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
					{
						try
						{

							Timing.CallDelayed(DelayTimeActiveEffect, () =>
							{
								GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
								go.name = "StartThunder";
								go.transform.SetParent(root.transform, true);
								Timing.CallDelayed(ActiveTime - 0.15f, () =>
								{
									Destroy(go);
								});
							});
						}
						catch
						{

						}
					}
					else
					{
						try
						{

							Timing.CallDelayed(DelayTimeActiveEffect, () =>
							{
								// Euler(0, 0, 0) is the identity rotation, so the start effect is
								// unrotated for both sides.
								GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
								go.name = "StartThunder";
								go.transform.SetParent(root.transform, true);
								Timing.CallDelayed(ActiveTime - 0.15f, () =>
								{
									Destroy(go);
								});
							});
						}
						catch
						{

						}
					}
				}


				
						// When target2 is null, the controller skips the chain and the freeze on
						// the first target.
						root.GetComponent<ThunderLightningSkillController>().Active(ActiveTime, kindOfEnemy, RateCastingAttack, DistanceAffect,CountObjectAffect, DameReductionAffect, ThunderLightning, Lightning, target, DelayTimeActive, TimeFrozen, target2);
				

				// The on-target effect sits at the target's health bar offset plus
				// OffSetVectorOnTarget and follows the target; for an Enemy caster it is turned
				// 180 degrees about Y.
				if (SkillEffectOnTarget != null)
				{
					if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
					{
						Timing.CallDelayed(DelayTimeActiveEffect, () => {
							GameObject go = Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position + OffSetVectorOnTarget, Quaternion.identity);
							go.transform.SetParent(target, true);
							go.name = "Thunder";
							Timing.CallDelayed(ActiveTime - 0.1f, () =>
							{
								Destroy(go);
							});
						});
					}
					else
					{
						Timing.CallDelayed(DelayTimeActiveEffect, () => {
							GameObject go = Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
							go.transform.SetParent(target, true);
							go.name = "Thunder";
							Timing.CallDelayed(ActiveTime - 0.1f, () =>
							{
								Destroy(go);
							});
						});
					}
				}
			}
		}
	}
    /// <summary>
    /// Gathers opposing units within GetTargetListRange across the given lands; with none, it
    /// returns null and leaves target2 unchanged.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> units = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string land in target)
            {
                foreach (Transform unit in Singleton<Gamemanager>.Instance.EnemyDataPosition[land])
                {
                    if (DistanceBetween(unit.position, _tranform.position) <= GetTargetListRange)
                    {
                        units.Add(unit);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string land in target)
            {
                foreach (Transform unit in Singleton<Gamemanager>.Instance.PlayerDataPosition[land])
                {
                    if (DistanceBetween(unit.position, _tranform.position) <= GetTargetListRange)
                    {
                        units.Add(unit);
                    }
                }
            }
        }
        if (units.Count == 0)
        {
            return null;
        }

        // The descending sort leaves the nearest unit last: distances 4, 2, 6 give 6, 4, 2, so the
        // unit at 2 is the main target. target2 is then picked from the same list by
        // UltiGenerics.GetTransformDiffirent.
        units = units.OrderByDescending(unit => DistanceBetween(unit.position, _tranform.position)).ToList();
        target2 = UltiGenerics.GetTransformDiffirent(units.Last(), units);
        return units.Last();
    }
}
