/*
 * Gives a character a random chance to make its current attack critical by temporarily raising its
 * AttackDamge. Active checks the unlock level, rolls RateActive, remembers the normal damage and
 * applies the boost. It optionally plays a sound and a timed effect. It then schedules the damage
 * to be restored once the attack animation's duration has passed.
 */
using UnityEngine;
using MEC;


public class CriticalSkillController : MonoBehaviour
{
    [Header("Setting")]
    public GameObject Effect;
    public Vector3 OffSetVector;
    public float MinLengthtoActive;
    public Vector3 OffsetNotActive;
    public AudioClip audioClip;
    [Range(0, 100f)]
    public float RateActive;
    [Tooltip("% dame Critical")]
    [Range(120f, 250f)]
    public float DamageIncrease;

    public float ActiveTime;
    public float DelayTimeActiveEffect;



    [HideInInspector]
    public float _temp;

    public bool IsCritical;

    [Header("Level Requiment To Unlock")]
    public IELevelRequiment LevelRquiment = IELevelRequiment.Level1;


    #region function
    public void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        // Skipped while the character's EnemyLevel is below the numeric value of LevelRquiment.
        if (GetComponent<Character>().Data.EnemyLevel < (int)LevelRquiment)
        {
            return;
        }
        if (UltiGenerics.RandomMinTwice(RateActive))
        {
            // The base value is captured only when not already critical. An overlapping roll
            // therefore reuses the unboosted damage instead of boosting an already boosted value.
            if (!IsCritical)
            {
                _temp = GetComponent<Character>().Data.AttackDamge;
            }
            IsCritical = true;
            if (audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
            }
            if (Effect != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    try
                    {
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            GameObject go = Instantiate(Effect, transform.position + OffSetVector, Quaternion.identity);
                            // Parented to the character with its world position kept, so the
                            // effect moves with it.
                            go.transform.SetParent(transform, true);
                            Timing.CallDelayed(ActiveTime - 0.1f, () =>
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
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            GameObject go = Instantiate(Effect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
                            go.transform.SetParent(transform, true);
                            Timing.CallDelayed(ActiveTime - 0.1f, () =>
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

            // DamageIncrease is a percent of the base, limited to 120 to 250 in the inspector. A
            // base of 45 at 125 gives (int)56.25 = 56.
            GetComponent<Character>().Data.AttackDamge = (int)(_temp * (DamageIncrease / 100));

           

            try
            {
                var attackTime = 0f;
                // AttackName is matched against AnimationName, and the duration at the same index
                // is used, so those two arrays must stay parallel. With no match, attackTime stays
                // 0 and the restore is scheduled with no delay.
                for (int i = 0; i < GetComponent<AnimationController>().AnimationDuration.Length; i++)
                {
                    if (GetComponent<AnimationController>().AttackName.Equals(GetComponent<AnimationController>().AnimationName[i]))
                    {
                        attackTime = GetComponent<AnimationController>().AnimationDuration[i];
                        break;
                    }
                }
                Timing.CallDelayed(attackTime, () =>
                {
                    try
                    {
                        // Restores the saved base and clears IsCritical, letting the next roll
                        // capture a fresh base.
                        GetComponent<Character>().Data.AttackDamge = _temp;
                    }
                    catch (System.Exception)
                    {

                    }
                    IsCritical = false;
                });
            }
            catch (System.Exception)
            {

            }
        }
    }

    #endregion
}
