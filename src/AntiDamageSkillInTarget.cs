/*
 * Fires an anti-damage shield on root every Nth call to Active, where N is derived from
 * ActiveSkillPercent. When it fires it plays a sound and schedules a visual effect named Anti
 * under root. It then hands the duration, reflect chance and reduction to root's
 * AntiDamageSkillController, which does the actual reflecting.
 */
using UnityEngine;
using MEC;



public class AntiDamageSkillInTarget : SkillBaseController
{
    [Header("Setting")]
    public float MinLengthtoActive;
    public Vector3 OffsetNotActive;

    [Range(0, 100f)]
    public float AntiRateActive;
    [Tooltip("% dame anti")]
    [Range(0, 100f)]
    public float DamageReduction;

    public float ActiveTime;
    public float DelayTimeActiveEffect;

    public Character root;


    bool IsRealyHasEffect;
    float damage;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {

        if (ActiveSkillPercent == 0)
        {
            return;
        }
        // Gives the number of calls per activation. 25 percent gives 100 / 25 = 4, so every fourth
        // call fires; 30 percent gives 3.33, truncated to 3. The zero check above skips this
        // division.
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);

        t++;
        if (t == TimetoActiveSkill)
        {
            t = 0;
            if (audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position,false);
            }
            // IsRealyHasEffect blocks a second effect until the first one's delayed destroy clears
            // it.
            if (SkillEffect != null && !IsRealyHasEffect)
            {
                IsRealyHasEffect = true;
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    try
                    {
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                            // The name Anti is what AntiDamageSkillController.Update searches for
                            // when it removes the effect early.
                            go.name = "Anti";
                            go.transform.SetParent(root.transform);
                            // The effect is destroyed 0.1 seconds short of ActiveTime, after the
                            // initial DelayTimeActiveEffect wait.
                            Timing.CallDelayed(ActiveTime - 0.1f, () =>
                            {
                                IsRealyHasEffect = false;
                                Destroy(go);
                            });
                        });
                    }
                    catch (System.Exception)
                    {

                    }
                }
                else
                {
                    try
                    {
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            // Quaternion.Euler(0, 0, 0) is the identity rotation, so this branch
                            // spawns the effect the same way as the Player branch.
                            GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
                            go.name = "Anti";
                            go.transform.SetParent(root.transform);
                            Timing.CallDelayed(ActiveTime - 0.1f, () =>
                            {
                                IsRealyHasEffect = false;
                                Destroy(go);
                            });
                        });
                    }
                    catch (System.Exception)
                    {

                    }

                }
            }
            // Runs on every firing, even while a previous effect still exists, so the shield's
            // timer restarts.
            root.GetComponent<AntiDamageSkillController>().Active(ActiveTime, AntiRateActive, DamageReduction, kindOfEnemy);
        }

    }


}
