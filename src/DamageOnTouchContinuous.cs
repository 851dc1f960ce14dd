/*
 * Keeps damaging a unit for as long as it stays inside the trigger, one hit every
 * TimeBetweenAttackContinuous seconds, with each repeat hit reduced by QuantityDecreases percent.
 * OnTriggerStay2D schedules only one delayed hit at a time, guarded by IsEndContinuous, and
 * OnTriggerExit2D cancels the pending one. Damage comes from the owner Character when there is
 * one, otherwise from the bullet's own DamageCaused.
 */
using MEC;
using UnityEngine;

public class DamageOnTouchContinuous : DamageOnTouch
{
    public float TimeBetweenAttackContinuous;
    [Range(0, 100)]
    public float QuantityDecreases;
    /// <summary>
    /// True while a delayed hit is pending; blocks further scheduling until that hit fires or a
    /// collider leaves.
    /// </summary>
    private bool IsEndContinuous;
    private Run Runable;
    CoroutineHandle CoHandle;

    private void Start()
    {
        // The owner Character is looked up on parents first, then on this object.
        if (GetComponentInParent<Character>() != null)
        {
            Character = GetComponentInParent<Character>();
        }
        else
        {
            Character = GetComponent<Character>();
        }
        IsAttacked = false;
    }

    public override void OnTriggerStay2D(Collider2D collider)
    {
        if (!IsEndContinuous)
        {
            IsEndContinuous = true;
            try
            {
                // Passing gameObject ties the delayed call to this object in MEC. The latch is
                // cleared just before the hit, so the next stay event schedules the following one.
                CoHandle = Timing.CallDelayed(TimeBetweenAttackContinuous, () =>
                  {
                      if (collider != null)
                      {
                          IsEndContinuous = false;
                          GetAttack(collider, false);
                      }
                  }, gameObject);
            }
            catch (System.Exception)
            {
                throw;
            }
        }
    }    

    private void OnTriggerExit2D(Collider2D collision)
    {
        IsEndContinuous = false;
        // Cancels the pending hit so nothing lands after the contact ends.
        Timing.KillCoroutines(CoHandle);
    }

    private void GetAttack(Collider2D collider, bool _check = true)
    {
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
            // _check true gives full damage; false, as the stay timer uses it, applies the percent
            // reduction.
            if (_check)
            {
                OnCollideWithDamageable(_colliderHealth);
            }
            else
            {
                OnCollideWithDamageable(_colliderHealth, QuantityDecreases);
            }
        }
    }

    protected override void OnCollideWithDamageable(Health health)
    {
        if (Character != null)
        {
            health.Damage((int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent)), Character.Data.KindofEnemy, false);
            // The attack bonus counts for one hit only and is reset to 0.
            Character.IncreaseAttackDamgePercent = 0;
        }
        else
        {
            health.Damage(DamageCaused, GetComponent<BulletController>().KindOfEnemy, false);
            // An owner-less bullet is destroyed when the damaged unit is on a different side from
            // the bullet.
            if (health.GetComponent<Character>().Data.KindofEnemy != GetComponent<BulletController>().KindOfEnemy)
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnCollideWithDamageable(Health health, float quantity)
    {
        if (Character != null)
        {
            // Example: AttackDamge 100, bonus 0.5 and QuantityDecreases 20 give 100 × 1.5 × 0.8 =
            // 120, truncated to int.
            health.Damage((int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent) * (1 - (quantity / 100f))), Character.Data.KindofEnemy, false);
            Character.IncreaseAttackDamgePercent = 0;
        }
        else
        {
            health.Damage((int)(DamageCaused * (1 - (quantity / 100f))), GetComponent<BulletController>().KindOfEnemy, false);
            if (health.GetComponent<Character>().Data.KindofEnemy != GetComponent<BulletController>().KindOfEnemy)
            {
                Destroy(gameObject);
            }
        }
    }
}
