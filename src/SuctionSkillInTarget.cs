/*
 * Pulls one opposing ground unit off the field. When the counter reaches its interval, Active
 * picks the unit nearest the root, turns on the root's attack effect, and removes the unit from
 * Gamemanager's ground list. It also freezes the unit for ActiveTime. A quarter second later, the
 * unit's SuctionSkillController starts moving it upward, while ReScale shrinks it every frame
 * until SuctionSkillController destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using MEC;

public class SuctionSkillInTarget : SkillBaseController
{
    public float Speed;
    public float ActiveTime;
    ///Setting Offset Magnet
    public Vector3 OffsetMagnet;
    public Transform root;
    public Transform target;
    public float speedScale = 5f;
    /// <summary>
    /// Set after the first firing and never cleared in this class, so the skill fires at most once
    /// per component.
    /// </summary>
    bool IsRun = false;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (!IsRun)
        {
            if (ActiveSkillPercent == 0)
            {
                return;
            }
            TimetoActiveSkill = (int)(100f / ActiveSkillPercent);
            t++;
            if (t == TimetoActiveSkill)
            {
                t = 0;
                target = GetTarget(Target, kindOfEnemy);
                if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                {
                    root.GetComponent<SuctionSkillController>().Effect_Attack.SetActive(true);
                    // A Player caster takes from the enemy ground list and an Enemy caster from
                    // the player ground list. The unit is taken out right away, so it is no longer
                    // offered as a target.
                    Gamemanager.Instance.EnemyDataPosition[Gamemanager.Instance.GroundName].Remove(target);
                    if (target != null)
                    {
                        target.GetComponent<FrozenControllerCharacter>().Active(ActiveTime);
                    }
                    // The lambda reads the target field again after 0.25 seconds. Unity's null
                    // check there also catches a unit that was destroyed in the meantime.
                    Timing.CallDelayed(0.25f, () =>
                    {
                        if (target != null)
                        {
                            target.gameObject.GetComponent<SuctionSkillController>().Active(ActiveTime, Speed, Vector2.up, target, root);
                            // CancelWith ties the shrink coroutine to this skill's object, so it
                            // stops when that object is destroyed or inactive.
                            Timing.RunCoroutine(ReScale(target).CancelWith(gameObject));
                        }
                    });
                }
                else
                {
                    root.GetComponent<SuctionSkillController>().Effect_Attack.SetActive(true);
                    Gamemanager.Instance.PlayerDataPosition[Gamemanager.Instance.GroundName].Remove(target);
                    if (target != null)
                    {
                        target.GetComponent<FrozenControllerCharacter>().Active(ActiveTime);
                    }
                    Timing.CallDelayed(0.25f, () =>
                    {
                        if (target != null)
                        {
                            target.gameObject.GetComponent<SuctionSkillController>().Active(ActiveTime, Speed, Vector2.up, target, root);
                            Timing.RunCoroutine(ReScale(target).CancelWith(gameObject));
                        }
                    });
                   
                }
                IsRun = true;
                ///PlaySound
                if(audioClip != null)
                {
                    SoundManager.Instance.PlaySound(audioClip, transform.position);
                }
                ///Play Effect on Target
                if (SkillEffect != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                    }
                }
                // The caster effect plays even when no target was found; the target effect needs
                // one.
                if (SkillEffectOnTarget != null && target != null)
                {
                    if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget, Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(SkillEffectOnTarget, target.position + OffSetVectorOnTarget, Quaternion.Euler(0, 180, 0));
                    }
                }
            }
        }

    }
    /// <summary>
    /// Looks only at the opposing side's "Ground" list, skips units tagged Tower, and measures
    /// distance from the root rather than from this object.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = root;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var m in Gamemanager.Instance.EnemyDataPosition["Ground"])
            {
                if (m.gameObject.tag != "Tower")
                {
                    listTarget.Add(m);
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var m in Gamemanager.Instance.PlayerDataPosition["Ground"])
            {
                if (m.gameObject.tag != "Tower")
                {
                    listTarget.Add(m);
                }
            }
        }
        if (listTarget.Count == 0)
        {
            return null;
        }
        // A farthest-first sort followed by Last() gives the unit nearest the root by local
        // position.
        listTarget = listTarget.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        return listTarget.Last();
    }
    /// <summary>
    /// Each run scales x and y by (1 - speedScale * deltaTime), waits one frame, then starts a
    /// fresh copy of itself. With speedScale 5 at 50 fps that is a factor of 0.9 per frame, so a
    /// scale of 1 drops below 0.3 after 12 frames.
    /// </summary>
    IEnumerator<float> ReScale(Transform _target)
    {
        if (_target != null)
        {

            // Once the absolute x scale is 0.2 or less, the coroutine waits one extra frame before
            // scaling again.
            if (_target.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Player)
            {
                if (Mathf.Abs(_target.localScale.x) <= 0.2)
                {
                    yield return 0;
                }
            }
            else if (_target.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
            {
                if (-Mathf.Abs(_target.localScale.x) >= -0.2)
                {
                    yield return 0;
                }
            }
            // Checked again because the unit may have been destroyed during the wait; if so, no
            // new copy starts and the chain ends.
            if (_target != null)
            {
                _target.localScale = new Vector2(_target.localScale.x * (1 - speedScale * Time.deltaTime), _target.localScale.y * (1 - speedScale * Time.deltaTime));
                yield return 0;
                Timing.RunCoroutine(ReScale(_target).CancelWith(gameObject));
            }

        }
    }
    private void Update()
    {
    }
}
