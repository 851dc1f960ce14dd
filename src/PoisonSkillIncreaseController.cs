/*
 * Passive critical strike that boosts the owner's next attack when the target is poisoned. Active
 * rolls RateActive and checks that the AiEnemyController's current target has POISON status. On
 * success it sets IsCritical, plays a sound and shows a timed effect on the owner. It then raises
 * Data.AttackDamge and schedules the restore after the attack animation's duration.
 */
using UnityEngine;
using MEC;

public class PoisonSkillIncreaseController : MonoBehaviour
{  
    [Header("Setting")]
    public GameObject Effect;
    public Vector3 OffSetVector;
    public float MinLengthtoActive;

    public Vector3 OffsetNotActive;

    public AudioClip audioClip;

    [Range(0, 100)]
    public float RateActive;
    [Tooltip("% dame Critical")]
    [Range(120, 200)]
    public float DamageIncrease;

    public float ActiveTime;
    public float DelayTimeActiveEffect;
    [HideInInspector]
    public float _temp;
    public bool IsCritical;

    public void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (UltiGenerics.RandomMinTwice(RateActive) && Singleton<Gamemanager>.Instance.CheckStatus(EnemyStates.CharacterStatus.POISON,
            GetComponent<AiEnemyController>()._target.GetComponent<Character>()))
        {
            IsCritical = true;
            if (audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
            }
            if (Effect != null)
            {
                // Both branches spawn the effect without rotation; it follows the owner and is
                // destroyed ActiveTime minus 0.1 seconds after it appears.
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    try
                    {
                        Timing.CallDelayed(DelayTimeActiveEffect, () =>
                        {
                            var go = Instantiate(Effect, transform.position + OffSetVector, Quaternion.identity);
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
                            var go = Instantiate(Effect, transform.position + OffSetVector, Quaternion.Euler(0, 0, 0));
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
            _temp = GetComponent<Character>().Data.AttackDamge;
            // Example: _temp 50 and DamageIncrease 150 give (int)(50 × 1.5) = 75.
            GetComponent<Character>().Data.AttackDamge = (int)(_temp * (DamageIncrease / 100));
            //Reset AttackDamge
            try
            {
                float Delay = 0;
                // Delay is the duration paired with the animation whose name equals AttackName; if
                // no name matches, it stays 0 and the restore is scheduled with no delay.
                for (int i = 0; i < GetComponent<AnimationController>().AnimationDuration.Length; i++)
                {
                    if (GetComponent<AnimationController>().AttackName.Equals(GetComponent<AnimationController>().AnimationName[i]))
                    {
                        Delay = GetComponent<AnimationController>().AnimationDuration[i];
                        break;
                    }
                }
                Timing.CallDelayed(Delay, () =>
                {
                    // Restores the saved damage and clears IsCritical once the attack animation
                    // has had time to play.
                    GetComponent<Character>().Data.AttackDamge = _temp;
                    IsCritical = false;
                });
            }
            catch (System.Exception)
            {

            }
        }
    }
}
