/*
 * Teleport skill that, on a counted cadence and a random roll, picks the nearest opposing unit in
 * range and sends the caster's TeleportSkillController to a point beside it. Start and target
 * effects are spawned after DelayTimeActiveEffect and removed shortly before ActiveTime ends.
 * After one successful teleport, ActiveSkillPercent is zeroed, so every later call returns
 * immediately.
 */
using MEC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TeleportSkillInTarget : SkillBaseController
{
	public float MinLengthtoActive;
	public Vector3 OffsetNotActive;
	[Header("Setting")]
	[Range(0,100)]
	public float TeleportRateActive;
	public float DistanceTeleport;
    public Vector3 DistanceAvableTeleportTower;
	public float ActiveTime;
	public float DelayTimeActiveEffect;
    public Character root;
	public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
		if (ActiveSkillPercent == 0)
		{
			return;
		}
		// Every call advances t, and the skill fires when t reaches 100 / ActiveSkillPercent,
		// truncated: with 30 that is 3, so every third call. A failed roll or a missing target
		// still leaves t reset.
		TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
		t++;
		if (t == TimetoActiveSkill)
		{
				t = 0;
				if (!UltiGenerics.RandomMinTwice(TeleportRateActive)) return;
				Transform target = GetTarget(Target, kindOfEnemy);
				if (target != null)
				{
					if (audioClip != null)
					{
						Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
					}
					if (SkillEffect != null)
					{
						if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
						{
						Timing.CallDelayed(DelayTimeActiveEffect, () => {
							GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
							go.transform.SetParent(root.transform, true);
							Timing.CallDelayed(ActiveTime - 0.1f, () =>
							{
								Destroy(go);
							});
						});
						}
						else
						{
						Timing.CallDelayed(DelayTimeActiveEffect, () => {
							GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
							go.transform.SetParent(root.transform, true);
							Timing.CallDelayed(ActiveTime - 0.1f, () =>
							{
								Destroy(go);
							});
						});
					}
					}
						// The landing point is DistanceTeleport along +x from the target for a
						// Player and along -x for an Enemy: a target at (4, 0) with
						// DistanceTeleport 1.5 gives (5.5, 0) or (2.5, 0). SkillEffect is also
						// handed over as the arrival effect.
						if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
						{
							root.GetComponent<TeleportSkillController>().Active(ActiveTime, kindOfEnemy, target.position + new Vector3(DistanceTeleport, 0), root.Data.CharacterLand, SkillEffect, OffSetVector, DistanceAvableTeleportTower);
						}
						else
						{
							root.GetComponent<TeleportSkillController>().Active(ActiveTime, kindOfEnemy, target.position - new Vector3(DistanceTeleport, 0), root.Data.CharacterLand, SkillEffect, OffSetVector, DistanceAvableTeleportTower);
						}


						// Placed at the target's health bar offset and parented to the target, so
						// it follows the target.
						if (SkillEffectOnTarget != null)
						{
							if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
							{
						Timing.CallDelayed(DelayTimeActiveEffect, () => {
							GameObject go = Instantiate(SkillEffectOnTarget, target.GetComponent<HealthBar>().HealthBarOffset + target.position, Quaternion.identity);
							go.transform.SetParent(target, true);
							Timing.CallDelayed(ActiveTime - 0.1f, () =>
							{
								Destroy(go);
							});
						});
					}
							else
							{
						Timing.CallDelayed(DelayTimeActiveEffect, () => {
							GameObject go = Instantiate(SkillEffectOnTarget, target.position + target.GetComponent<HealthBar>().HealthBarOffset, Quaternion.Euler(0, 180, 0));
							go.transform.SetParent(target, true);
							Timing.CallDelayed(ActiveTime - 0.1f, () =>
							{
								Destroy(go);
							});
						});
					}
						}
					// Zeroing this makes the early return at the top fire on every later call.
					ActiveSkillPercent = 0;
				}
		}
	}
	/// <summary>
	/// Collects opposing units within GetTargetListRange across the given lands and returns the
	/// nearest one, or null if there is none. Sorting by descending distance puts the nearest last:
	/// distances 3, 1, 5 sort to 5, 3, 1, and Last gives the unit at 1.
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

        if(units.Count == 0)
        {
            return null;
        }

        units = units.OrderByDescending(unit => DistanceBetween(unit.position, _tranform.position)).ToList();
        return units.Last();
    }
}
