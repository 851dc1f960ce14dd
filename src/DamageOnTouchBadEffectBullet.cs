/*
 * Bullet damage that, after the normal hit, can also slow or poison the unit it strikes.
 * OnTriggerEnter2D drops contacts with other DamageOnTouch objects and passes the rest to the
 * inherited Colliding. GetAttack resolves a Health on the collider or its parents and applies the
 * normal hit. Only then does it check the user level and the bullet's side, and it rolls slow and
 * poison separately, so one hit can bring slow, poison, both or neither. Each effect also places a
 * marker object on the target after a delay and removes it shortly before the effect time ends.
 */
using UnityEngine;
using MEC;

public class DamageOnTouchBadEffectBullet : DamageOnTouch
{
    [Header("State Bad")]
    public float DelayTimeShowEffectOnTarget;
    /// <summary>
    /// Length of both slow and poison in seconds; also sets the marker lifetime, which is this
    /// value minus 0.1 seconds counted from when the marker appears.
    /// </summary>
    public float TimeActiveSkill;
    [Header("Slow")]
    public bool IsSlowTarget;
    [Range(0, 100)]
    public float RateActiveSkillSlow;
    public GameObject EffectSlowOnTarget;
    [Range(0, 100)]
    public float PercentSpeedReduction;
    public Vector3 OffsetShowSlowEffect;
    [Header("Posion")]
    public bool IsPoisonTarget;
    [Range(0, 100)]
    public float RateActiveSkillPoison;
    public GameObject EffectPoisonOnTarget;
    [Range(0, 100)]
    public float PercentDamagePoison;
    public float TimeBetweenTwiceAttack;
    public Vector3 OffsetShowPoisonEffect;
    [Header("Level Requiment To Unlock")]
    public IELevelRequiment LevelRquiment = IELevelRequiment.Level1;

    public override void OnTriggerEnter2D(Collider2D collider)
    {
        // Touching another DamageOnTouch object, such as another bullet, is ignored, so bullets do
        // not hit each other.
        if (collider.gameObject.GetComponent<DamageOnTouch>())
        {
            return;
        }
        else
        {
            Colliding(collider);
        }
    }

    protected override void GetAttack(Collider2D collider)
    {
        // Health may sit on a parent of the hit collider, so the parent chain is searched when the
        // collider itself has none.
        if (collider.GetComponent<Health>() == null)
        {
            _colliderHealth = collider.GetComponentInParent<Health>();
        }
        else
        {
            _colliderHealth = collider.GetComponent<Health>();
        }
        if (_colliderHealth != null)
        {
            // Damage lands before the level and side checks below, so those checks only block the
            // extra effects.
            OnCollideWithDamageable(_colliderHealth);
            if (Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation < (int)LevelRquiment)
            {
                return;
            }
            // No effects on a Character whose side matches this bullet's BulletController side.
            if (collider.GetComponent<Character>() && collider.GetComponent<Character>().Data.KindofEnemy == GetComponent<BulletController>().KindOfEnemy)
            {
                return;
            }
            // The slow needs a SlowSkillController on the collider itself, not on a parent, even
            // when Health was found on a parent.
            if (IsSlowTarget && UltiGenerics.RandomMinTwice(RateActiveSkillSlow)
                && collider.GetComponent<SlowSkillController>())
            {
                if (EffectSlowOnTarget != null)
                {
                    // Player bullets spawn the marker unrotated; the other side turns it 180
                    // degrees around Y.
                    if (GetComponent<BulletController>().KindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Timing.CallDelayed(DelayTimeShowEffectOnTarget, () =>
                        {
                            // The marker sits at the target position plus its HealthBarOffset and
                            // OffsetShowSlowEffect, and parenting with worldPositionStays true
                            // keeps that spot while it follows the target. With TimeActiveSkill 3
                            // it is destroyed 2.9 seconds after it appears.
                            var go = Instantiate(EffectSlowOnTarget, collider.GetComponent<HealthBar>().HealthBarOffset + collider.transform.position + OffsetShowSlowEffect, Quaternion.identity);
                            go.transform.SetParent(collider.transform, true);
                            go.name = "Slow";
                            Timing.CallDelayed(TimeActiveSkill - 0.1f, () =>
                             {
                                 Destroy(go);
                             });
                        });
                    }
                    else
                    {
                        Timing.CallDelayed(DelayTimeShowEffectOnTarget, () =>
                        {
                            var go = Instantiate(EffectSlowOnTarget,
                                collider.GetComponent<HealthBar>().HealthBarOffset + collider.transform.position + OffsetShowSlowEffect, Quaternion.Euler(0, 180, 0));
                            go.transform.SetParent(collider.transform, true);
                            go.name = "Slow";
                            Timing.CallDelayed(TimeActiveSkill - 0.1f, () =>
                            {
                                Destroy(go);
                            });
                        });
                    }
                }
                // The slow starts at once, without waiting for the delayed marker.
                collider.GetComponent<SlowSkillController>()
                    .Active(PercentSpeedReduction, TimeActiveSkill);
            }

            if (IsPoisonTarget && UltiGenerics.RandomMinTwice(RateActiveSkillPoison)
                && collider.GetComponent<PoisonSkillController>())
            {
                // With an owner Character, poison strength comes from its AttackDamge: AttackDamge
                // 80 with PercentDamagePoison 25 passes 20 to Active. Without an owner, the
                // bullet's DamageCaused and its BulletController side are used.
                if (Character != null)
                {
                    collider.GetComponent<PoisonSkillController>().Active(
                          TimeActiveSkill,
                          Character.Data.AttackDamge * (PercentDamagePoison / 100),
                          Character.Data.KindofEnemy,
                          TimeBetweenTwiceAttack
                   );
                }
                else
                {
                    collider.GetComponent<PoisonSkillController>().Active(
                           TimeActiveSkill,
                           DamageCaused * (PercentDamagePoison / 100),
                           GetComponent<BulletController>().KindOfEnemy,
                           TimeBetweenTwiceAttack
                    );
                }
                // Unlike the slow, the poison is applied before its marker is scheduled; the
                // marker uses the same placement and lifetime rules.
                if (EffectPoisonOnTarget != null)
                {
                    if (GetComponent<BulletController>().KindOfEnemy == CharacterData.KindOfEnemy.Player)
                    {
                        Timing.CallDelayed(DelayTimeShowEffectOnTarget, () =>
                        {
                            var go = Instantiate(EffectPoisonOnTarget, collider.GetComponent<HealthBar>().HealthBarOffset + collider.transform.position + OffsetShowPoisonEffect, Quaternion.identity);
                            go.transform.SetParent(collider.transform, true);
                            go.name = "Poison";
                            Timing.CallDelayed(TimeActiveSkill - 0.1f, () =>
                            {
                                Destroy(go);
                            });
                        });
                    }
                    else
                    {
                        Timing.CallDelayed(DelayTimeShowEffectOnTarget, () =>
                        {
                            var go = Instantiate(EffectPoisonOnTarget,
                                collider.GetComponent<HealthBar>().HealthBarOffset + collider.transform.position + OffsetShowPoisonEffect, Quaternion.Euler(0, 180, 0));
                            go.transform.SetParent(collider.transform, true);
                            go.name = "Poison";
                            Timing.CallDelayed(TimeActiveSkill - 0.1f, () =>
                            {
                                Destroy(go);
                            });
                        });
                    }
                }
            }
        }
    }
}
