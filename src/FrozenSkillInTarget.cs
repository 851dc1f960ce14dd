/*
 * Freezes one target within reach and plays the skill's sound and effects, gated by a random roll
 * and a call counter. Each call to Active first rolls RateFozen, and only calls that pass advance
 * the counter t. The call where t reaches 100 / ActiveSkillPercent resets t and fires. The target
 * is frozen immediately. If an on-target effect is set, the target is frozen again after
 * DelayTimeActiveEffect, and the effect is then attached to it and removed shortly before the
 * freeze ends.
 */
using UnityEngine;

public class FrozenSkillInTarget : SkillBaseController
{
    public float FrozenTime;
    public float MinLengthtoActive;
    public float DelayTimeActiveEffect;

    [Range(0, 100)] public float RateFozen;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        // Zero disables the skill and also keeps the division below from dividing by zero.
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        else if (!UltiGenerics.RandomMinTwice(RateFozen))
        {
            {
                // The roll comes before the counter, so failed rolls do not count toward the
                // cadence.
                return;
            }
        }
        else
        {
            // Example: ActiveSkillPercent 30 gives 100 / 30 = 3.33, truncated to 3, so every third
            // call that passes the roll fires.
            TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
            t++;

            if (t == TimetoActiveSkill)
            {
                t = 0;
                Transform target = GetTarget(Target, kindOfEnemy);
                // The counter was already reset, so a missing or too-distant target still uses up
                // this firing turn.
                if (target == null || DistanceBetween(transform.position, target.position) > MinLengthtoActive)
                {
                    return;
                }
                // Assumes the target carries a FrozenControllerCharacter.
                target.gameObject.GetComponent<FrozenControllerCharacter>().Active(FrozenTime);

                if (audioClip != null) SoundManager.Instance.PlaySound(audioClip, transform.position);

                if (SkillEffect != null)
                {
                    // Player-side effects keep the default rotation, and enemy-side effects are
                    // turned 180 degrees about Y to mirror them.
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                    }
                    else
                    {
                        GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                    }
                }

                if (SkillEffectOnTarget != null)
                {
                    MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                    {
                        // The target may have been destroyed during the delay, and Unity's
                        // overloaded == reports destroyed objects as null.
                        if (target == null)
                        {
                            return;
                        }
                        // The freeze is applied a second time when the delayed effect appears,
                        // which restarts it from this moment.
                        target.gameObject.GetComponent<FrozenControllerCharacter>().Active(FrozenTime);
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            GameObject go = Instantiate(SkillEffectOnTarget, target.localPosition, Quaternion.identity);
                            go.name = "Frozen";
                            // Passing false makes the spawn position irrelevant, because the local
                            // position is set explicitly on the next line.
                            go.transform.SetParent(target, false);
                            go.transform.localPosition = target.GetComponent<FrozenControllerCharacter>().OffsetFrozenSkill;
                            // Example: FrozenTime 2 removes the effect 1.75 s after it appears,
                            // slightly before the freeze started on the line above runs out.
                            MEC.Timing.CallDelayed(FrozenTime - 0.25f, () =>
                            {
                                Destroy(go);
                            });
                        }
                        else
                        {
                            GameObject go = Instantiate(SkillEffectOnTarget, target.localPosition, Quaternion.Euler(0, 180, 0));
                            go.name = "Frozen";
                            go.transform.SetParent(target, false);
                            go.transform.localPosition = target.GetComponent<FrozenControllerCharacter>().OffsetFrozenSkill;
                            MEC.Timing.CallDelayed(FrozenTime - 0.25f, () =>
                            {
                                Destroy(go);
                            });
                        }
                    });
                }
            }
        }
    }

    /// <summary>
    /// Update does nothing, and all work happens inside Active.
    /// </summary>
    private void Update()
    {
    }
}
