/*
 * Projectile or hitbox that, on touch, either damages a ground unit or moves it to the owner's
 * side. Colliding skips same-side Characters, limits owners without IsAttackInRange to one hit
 * until ResetIsAttackedValue, and plays the hit sound once per reset. GetAttack filters targets,
 * then towers always take damage while other units roll RateMutane. A success moves the unit's
 * Transform between the Gamemanager side lists under GroundName and calls MutaneController.Active;
 * a failure deals normal damage. The object destroys itself after any hit that found a Health.
 */
using UnityEngine;

public class MutaneOnTouch : MonoBehaviour
{
    public Vector2 Force;
    public int DamageCaused;
    protected Health _colliderHealth;
    protected Health _health;
    public Character Character;

    public GameObject SkillEffect;
    /// <summary>
    /// Set after a hit by an owner without IsAttackInRange; cleared by ResetIsAttackedValue.
    /// </summary>
    private bool _isAttacked;
    public float ActiveTime;
    public float DamageReduction;
    [Range(0f, 100f)]
    public float RateMutane;
    [Header("Audio Hit")]
    public AudioClip _audio;
    public bool IsActiveObjectDiffirentBullet;
    /// <summary>
    /// Lets the hit sound play only once until ResetIsAttackedValue.
    /// </summary>
    private bool IsPlayAudioHit;

    public float _volume = 0.6f;

    private void Start()
    {
        _isAttacked = false;
    }

    public virtual void OnTriggerEnter2D(Collider2D collider)
    {
        Colliding(collider);
    }

    protected virtual void Colliding(Collider2D collider)
    {
        if (Character != null)
        {
            if (collider.GetComponent<Character>() != null
                && collider.GetComponent<Character>().Data.KindofEnemy == Character.Data.KindofEnemy)
            {
                return;
            }
            // Owners with IsAttackInRange may hit on every contact; all others only once.
            if (Character.Data.IsAttackInRange)
            {
                GetAttack(collider);
            }
            else
            {
                if (!_isAttacked)
                {
                    GetAttack(collider);
                    _isAttacked = true;
                }
            }
            //Audio
            if (!IsPlayAudioHit)
            {
                IsPlayAudioHit = true;
                // The sound plays only when IsActiveObjectDiffirentBullet is set or this object
                // has a BulletIdentifier.
                if (IsActiveObjectDiffirentBullet
                    || GetComponent<BulletIdentifier>())
                {
                    Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, collider.transform.position, false);
                }
            }

        }
        else
        {
            // Without an owner Character there is no side check and no one-hit limit.
            GetAttack(collider);
            //Audio
            if (!IsPlayAudioHit)
            {
                IsPlayAudioHit = true;
                if (IsActiveObjectDiffirentBullet
                    || GetComponent<BulletIdentifier>())
                {
                    Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, collider.transform.position, false);
                }
            }
        }
    }

    private void GetAttack(Collider2D collider)
    {
        // Colliders tagged BoxAttack and Characters whose CharacterLand is Fly are never affected.
        if (collider.gameObject.tag =="BoxAttack")
        {
            return;
        }
        else if (collider.GetComponent<Character>()
                && collider.gameObject.GetComponent<Character>().Data.CharacterLand == "Fly")
        {
            return;
        }
        else if (collider.GetComponent<Health>() == null)
        {
            _colliderHealth = collider.GetComponentInParent<Health>();
        }
        else
        {
            _colliderHealth = collider.GetComponent<Health>();
        }
        if (_colliderHealth != null)
        {
            // Tower-tagged targets are never converted; they always take damage.
            if(collider.gameObject.tag =="Tower")
            {
                OnCollideWithDamageable(_colliderHealth);
            }
            else if (UltiGenerics.RandomMinTwice(RateMutane))
            {
                //List Transform Changed
                if (Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                {
                    Singleton<Gamemanager>.Instance.PlayerDataPosition[Singleton<Gamemanager>.Instance.GroundName].Remove(collider.transform);
                    Singleton<Gamemanager>.Instance.EnemyDataPosition[Singleton<Gamemanager>.Instance.GroundName].Add(collider.transform);
                }
                else
                {
                    Singleton<Gamemanager>.Instance.EnemyDataPosition[Singleton<Gamemanager>.Instance.GroundName].Remove(collider.transform);
                    Singleton<Gamemanager>.Instance.PlayerDataPosition[Singleton<Gamemanager>.Instance.GroundName].Add(collider.transform);
                }
                // The target must carry a MutaneController, which receives the owner's side and
                // direction.
                collider.GetComponent<MutaneController>().Active(ActiveTime, DamageReduction, SkillEffect, Character.Data.KindofEnemy, Character.Data.Direction);
            }
            else
            {
                OnCollideWithDamageable(_colliderHealth);
            }
            // Destroyed after any target that has Health, whether converted or damaged.
            Destroy(gameObject);
        }
    }

    protected virtual void OnCollideWithDamageable(Health health)
    {
        if (Character != null)
        {
            health.Damage((int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent)), Character.Data.KindofEnemy, false);
            // The attack bonus counts for one hit and is then reset.
            Character.IncreaseAttackDamgePercent = 0;
        }
        else
        {
            health.Damage(DamageCaused, GetComponent<BulletController>().KindOfEnemy, false);
            if (health.GetComponent<Character>().Data.KindofEnemy != GetComponent<BulletController>().KindOfEnemy)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Re-arms both the one-hit limit and the hit sound for the next attack.
    /// </summary>
    public void ResetIsAttackedValue()
    {
        _isAttacked = false;
        IsPlayAudioHit = false;
    }
}
