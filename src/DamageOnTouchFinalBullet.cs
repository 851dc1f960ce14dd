/*
 * Bullet damage that only connects with the unit its FinalTargetBulletController is aimed at.
 */
using UnityEngine;

public class DamageOnTouchFinalBullet : DamageOnTouch
{
    private void Start()
    {
        // The owner Character comes from a parent first, otherwise from this object, and the hit
        // latch starts cleared.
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

    public override void OnTriggerEnter2D(Collider2D collider)
    {
        // Contacts are ignored when no target is set or when the object is not the target; only
        // the target reaches the inherited Colliding.
        if(GetComponent<FinalTargetBulletController>().targetAttack == null || collider.gameObject != GetComponent<FinalTargetBulletController>().targetAttack.gameObject)
        {
            return;
        }
        else
        {
            Colliding(collider);
        }
    }
}
