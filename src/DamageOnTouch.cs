/*
 * Damages whatever Health a 2D trigger contact reaches, whether the source is a fighter's attack
 * area or a bullet. OnTriggerEnter2D filters out other damage areas and passes the collider to
 * Colliding, which skips same-side fighters and limits non-ranged attackers to one hit. GetAttack
 * finds the Health, and OnCollideWithDamageable computes and applies the damage. IsAttacked and
 * IsPlayAudioHit stay set until ResetIsAttackedValue clears them.
 */
using UnityEngine;

/// <summary>
/// Add this class to an object and it'll cause damage to objects with a Health component when they touch it.
/// </summary>


[AddComponentMenu("Corgi Engine/Character/Damage/DamageOnTouch")]
public class DamageOnTouch : MonoBehaviour
{
    //The amount of points to remove from the player's health.
    public int DamageCaused;

    protected Health _colliderHealth;

    protected Health _health;

    public Character Character;
    //AUDIO HIT

    [Header("Audio Hit")]
    public AudioClip _audio;
    public bool IsActiveObjectDiffirentBullet;
    /// <summary>
    /// Blocks further hits from a non-ranged owner until ResetIsAttackedValue.
    /// </summary>
    private bool isAttacked;

    /// <summary>
    /// Lets the hit sound play only once per reset.
    /// </summary>
    protected bool isPlayAudioHit;

    [Header("BOM")]
    //Is BOM
    public bool isBoom;

    public float _volume = 0.6f;

    public bool IsAttacked
    {
        get { return isAttacked; }
        set { isAttacked = value; }
    }

    public bool IsPlayAudioHit
    {
        get { return isPlayAudioHit; }
        set { isPlayAudioHit = value; }
    }

    /// <summary>
    /// On start, we grab our corgi controller
    /// </summary>
    void Start()
    {

        // GetComponentInParent also checks this object, so the owner may sit here or on any
        // parent. When no owner is found, the bullet path using DamageCaused is taken.
        if (GetComponentInParent<Character>() != null)
        {
            this.Character = GetComponentInParent<Character>();
        }
        else if (GetComponent<Character>() != null)
        {
            Character = GetComponent<Character>();
        }
        IsAttacked = false;
    }

    /// <summary>
    /// What happens when something collides with the damage area
    /// </summary>
    public virtual void OnTriggerStay2D(Collider2D collider)
    {
    }

    public virtual void OnTriggerEnter2D(Collider2D collider)
    {
        // Two damage areas that touch each other deal no damage.
        if (collider.gameObject.GetComponent<DamageOnTouch>())
        {
            return;
        }
        Colliding(collider);
    }

    protected virtual void Colliding(Collider2D collider)
    {
        if (Character != null)
        {
            if (collider.GetComponent<Character>() != null)
            {
                // The same KindofEnemy means the same side; this check applies only when the other
                // collider carries a Character.
                if (collider.GetComponent<Character>().Data.KindofEnemy ==
                    Character.Data.KindofEnemy)
                {
                    return;
                }
            }

            // Ranged owners deal damage on every contact; others deal it only on the first contact
            // until a reset.
            if (Character.Data.IsAttackInRange)
            {
                GetAttack(collider);
            }
            else
            {
                if (!IsAttacked)
                {
                    GetAttack(collider);
                    IsAttacked = true;
                }
            }

            if (!IsPlayAudioHit)
            {
                IsPlayAudioHit = true;
                // The hit sound plays only for bullets, or when IsActiveObjectDiffirentBullet is
                // set.
                if (IsActiveObjectDiffirentBullet || GetComponent<BulletIdentifier>())
                {
                    Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, collider.transform.position, false);
                }
            }
        }

        else
        {
            GetAttack(collider);
            if (!IsPlayAudioHit)
            {
                IsPlayAudioHit = true;
                if (IsActiveObjectDiffirentBullet || GetComponent<BulletIdentifier>())
                {
                    Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, collider.transform.position, false);
                }
            }
        }
    }

    protected virtual void GetAttack(Collider2D collider)
    {
        // Health is looked up on the collider first and then on its parents; if neither has one,
        // nothing happens.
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
            //check the health component
            OnCollideWithDamageable(_colliderHealth);

        }
    }



    protected virtual void OnCollideWithDamageable(Health health)
    {
        if (isBoom)
        {
            if (health.GetComponent<BubbleShowController>())
            {
                health.GetComponent<BubbleShowController>().ChangeToSpecial();

                // This is compared before the damage is applied. If the target should survive, it
                // returns to normal after 0.5 seconds, and the callback skips a destroyed target
                // and ignores any exception.
                if (health.CurrentHealth > DamageCaused)
                {
                    MEC.Timing.CallDelayed(0.5f, () =>
                    {
                        try
                        {
                            if (health)
                            {
                                health.GetComponent<BubbleShowController>().ChangeToNormal();
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    });
                }
            }
        }


        if (Character != null)
        {
            if (health.GetComponent<DefenceAttackMagicSkillController>() && GetComponent<BulletIdentifier>())
            {
                // Example: AttackDamge 100, a bonus of 0.5 and DameMagicReduction 50 give 100 ×
                // 1.5 × 0.5 = 75, truncated to an int. The bonus is set to zero after every hit,
                // so it applies once.
                health.Damage((int)((Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent)) * (1 - (health.GetComponent<DefenceAttackMagicSkillController>().DameMagicReduction / 100f))), Character.Data.KindofEnemy, false);
                Character.IncreaseAttackDamgePercent = 0;
            }
            else
            {
                health.Damage((int)((Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent))), Character.Data.KindofEnemy, false);
                Character.IncreaseAttackDamgePercent = 0;
            }

            // Only bullets are destroyed, and only when they hit a Character of a different side;
            // the target must carry a Character here.
            if (GetComponent<BulletIdentifier>() &&
                health.GetComponent<Character>().Data.KindofEnemy != GetComponent<BulletController>().KindOfEnemy)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (health.GetComponent<DefenceAttackMagicSkillController>() && GetComponent<BulletIdentifier>())
            {
                // Without an owner, DamageCaused is used and the side comes from this object's
                // BulletController, so one must be present.
                health.Damage((int)(DamageCaused * (1 - (health.GetComponent<DefenceAttackMagicSkillController>().DameMagicReduction / 100f))), GetComponent<BulletController>().KindOfEnemy, false);
            }
            else
            {
                health.Damage(DamageCaused, GetComponent<BulletController>().KindOfEnemy, false);
            }

            // The target must carry a Character, and the bullet is destroyed when the sides
            // differ.
            if (health.GetComponent<Character>().Data.KindofEnemy != GetComponent<BulletController>().KindOfEnemy)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Re-arms both the single-hit guard and the hit-sound guard for the next attack.
    /// </summary>
    public void ResetIsAttackedValue()
    {
        IsAttacked = false;
        IsPlayAudioHit = false;
    }
}
