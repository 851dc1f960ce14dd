/*
 * Casts the shadow-copy skill for the owning Character and passes its settings to that character's
 * KageBushinNoJutsuSKillController. Start makes one delayed call to Active after a random wait.
 * Active uses the counter cadence, then rolls RateActiveKageBushin. On success it plays the sound,
 * schedules a temporary effect attached to root, and calls the controller, which ignores the
 * request while an earlier run is still timing.
 */
using UnityEngine;

public class KageBushinNoJutsuSkillInTarget : SkillBaseController
{
    [Header ("Setting")]
    public float MinLengthtoActive;
    public Vector3 OffsetNotActive;
    [Range(0, 100)] public float RateActiveKageBushin;
    [Tooltip("% dame anti")][Range(0, 100)] public float DamageReduction;
    [Range(0, 100)] public float HealthReduction;
    /// <summary>
    /// Range only limits the inspector. The value reaches the controller as a float loop bound, so
    /// a fractional value rounds the copy count up.
    /// </summary>
    [Range(1, 10)] public float NumberKageBushin;
    public float TimeLifeKageBushin;
    public float ActiveTimeForEffect;
    public float DelayTimeActiveEffect;
    public GameObject EffectDeactiveKageBushin;
    public Vector3 OffsetCreate;
    public Character root;
    public Color colorKagebushin;
    public float tempOffsetYA;
    public float tempOffsetYB;

    private void Start()
    {
        // Unity's float Random.Range includes both ends, so the first attempt comes between 0.4
        // and 2.5 s after Start.
        float randomDelayActiveSkill = Random.Range(0.4f, 2.5f);
        // The try only covers scheduling. Exceptions thrown later inside the callback are not
        // caught here.
        try
        {
            MEC.Timing.CallDelayed(randomDelayActiveSkill, () =>
             {
                 // root is checked when the callback runs, since it may be unset or destroyed
                 // after the delay.
                 if (root != null)
                 {
                     // This call advances the counter like any other call to Active.
                     Active(root.Data.KindofEnemy);
                 }
             });
        }
        catch (System.Exception)
        {

        }
    }


    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        else
        {
            // Example: ActiveSkillPercent 100 gives 1, so every call reaches the roll.
            TimetoActiveSkill = (int)(100 / ActiveSkillPercent);
            t++;

            if (t == TimetoActiveSkill)
            {
                t = 0;
                // The roll comes after the counter reset, so a failed roll still uses up the
                // firing turn.
                if (UltiGenerics.RandomMinTwice(RateActiveKageBushin))
                {


                    if (audioClip != null) SoundManager.Instance.PlaySound(audioClip, transform.position);

                    if (SkillEffect != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            try
                            {
                                MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    GameObject go = GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                                    go.name = "KageBushin";
                                    // Attached to root with its world position kept, so the effect
                                    // follows the character.
                                    go.transform.SetParent(root.transform, true);

                                    // Example: ActiveTimeForEffect 1.5 destroys the effect 1.4 s
                                    // after it spawns.
                                    MEC.Timing.CallDelayed(ActiveTimeForEffect - 0.1f, () =>
                                    {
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
                                MEC.Timing.CallDelayed(DelayTimeActiveEffect, () =>
                                {
                                    GameObject go = GameObject.Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
                                    go.name = "KageBushin";
                                    go.transform.SetParent(root.transform, true);

                                    MEC.Timing.CallDelayed(ActiveTimeForEffect - 0.1f, () =>
                                    {
                                        Destroy(go);
                                    });
                                });
                            }
                            catch (System.Exception)
                            {

                            }
                        }
                    }

                    // This is sent whether or not a SkillEffect is set. Its parameters are dropped
                    // if the controller is already running.
                    root.GetComponent<KageBushinNoJutsuSKillController>().Active(
                      TimeLifeKageBushin,
                      DamageReduction,
                      HealthReduction,
                      kindOfEnemy,
                      EffectDeactiveKageBushin,
                      NumberKageBushin,
                      OffsetCreate, tempOffsetYA, tempOffsetYB,
                      colorKagebushin
                      );
                }

            }
        }
    }
}
