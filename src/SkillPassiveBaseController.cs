/*
 * Base class for passive skills. Active records the unit's side, and ActivePassive rolls whether
 * the passive fires. PlayAnimPassive plays the named animation and shows EffectPassive through
 * TurnOnEffect. TurnOnEffect reads the recorded side, so Active has to run first. The effect is
 * parented to the unit and destroyed after AnimationDuration[1] seconds.
 */
using System.Linq;
using UnityEngine;
using MEC;

public class SkillPassiveBaseController : MonoBehaviour
{

    
    [Range(0,100)]public float RateSkillPassive;
    public string NameAniamtionSkillPassive;
    public Vector3 OffSetVector;
    public GameObject EffectPassive;
    public AudioClip audioClip;
    public float GetTargetListRange;
    protected int TimetoActiveSkill, t;
    protected CharacterData.KindOfEnemy KindOfEnemy;

    public virtual void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        KindOfEnemy = kindOfEnemy;
    }

    public virtual bool ActivePassive()
    {
        float roll1 = Random.Range(0f,100f);
        float roll2 = Random.Range(0f,100f);
        
        // The higher of two rolls must not exceed the rate, so the chance is squared:
        // RateSkillPassive 50 gives 0.5 × 0.5 = 25 percent, and 100 always passes.
        float higherRoll = Mathf.Max(roll1, roll2);
        if (higherRoll <= RateSkillPassive)
        {
            return true;
        }

        return false;
    }

    public virtual void PlayAnimPassive()
    {
        // Without an AnimationController, neither the animation nor the effect plays.
        if (GetComponent<AnimationController>())
        {
            GetComponent<AnimationController>().PlayAnimationWithName(NameAniamtionSkillPassive);
            TurnOnEffect();
        }
        
    }

    public void TurnOnEffect()
    {
        if (EffectPassive != null)
        {
            if (KindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                GameObject go = Instantiate(EffectPassive,GetComponent<HealthBar>().HealthBarOffset + OffSetVector,
                    Quaternion.identity);
                // SetParent with false keeps the instantiated position as the local position, so
                // the effect sits at HealthBarOffset plus OffSetVector relative to the unit.
                go.transform.SetParent(transform,false);
                Timing.CallDelayed(GetComponent<AnimationController>().AnimationDuration[1], () =>
                {
                    try
                    {
                        // A destroyed object compares equal to null in Unity, so Destroy is
                        // skipped if the effect is already gone; any exception is swallowed.
                        if (go != null)
                        {
                            Destroy(go);
                        }
                    }
                    catch (System.Exception)
                    {
                        
                    }
                });

            }
            else
            {
                
                GameObject go = Instantiate(EffectPassive,GetComponent<HealthBar>().HealthBarOffset,
                    Quaternion.Euler(0, 180, 0));
                go.transform.SetParent(transform,false);
                Timing.CallDelayed(GetComponent<AnimationController>().AnimationDuration[1], () =>
                {
                    try
                    {
                        if (go != null)
                        {
                            Destroy(go);
                        }
                    }
                    catch (System.Exception)
                    {
                        
                    }
                });

            }
            
        }
    }

    
    
    public float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }
}
