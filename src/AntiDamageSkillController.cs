/*
 * Gives a character a timed anti-damage state that reflects part of an incoming attack's damage
 * back at the attacker. Active starts the timer and registers the ANTIDAMAGE status with
 * Gamemanager. Update advances the timer each frame. It ends the state when time runs out, or
 * earlier when that status has been removed elsewhere. While IsStillAnti is true, OnTriggerEnter2D
 * passes attack boxes from the other side to GetAntiAtack, which rolls AntiRateActive and damages
 * the attacker.
 */
using UnityEngine;
using MEC;

public class AntiDamageSkillController : MonoBehaviour
{
    //------------Anti damage
    bool _isRunning = false;
    float _activeTime;
    float AntiRateActive;

    Vector2 _direction;

    float t;

    float DamageAntiReduction;
    CharacterData.KindOfEnemy _kindOfEnemy;

    [HideInInspector]
    public bool IsStillAnti = false;

    void Update()
    {
        if (_isRunning)
        {

            if (t < _activeTime)
            {
                t += Time.deltaTime;
                // This check runs only while time remains. If the status was cleared elsewhere,
                // the state ends early and the child named Anti (the effect
                // AntiDamageSkillInTarget spawns) is destroyed here.
                if (!Gamemanager.Instance.CheckStatus(EnemyStates.CharacterStatus.ANTIDAMAGE, GetComponent<Character>()))
                {
                    _isRunning = false;
                    IsStillAnti = false;
                    t = 0f;
                    Transform Anti = transform.Find("Anti");
                    if (Anti != null)
                    {
                        Destroy(Anti.gameObject);
                    }
                }

            }
            else
            {
                // On timeout this branch removes the status itself; the Anti effect is left to the
                // delayed destroy scheduled where it was created.
                _isRunning = false;
                IsStillAnti = false;
                Gamemanager.Instance.RemoveStatus(EnemyStates.CharacterStatus.ANTIDAMAGE, GetComponent<Character>());
                t = 0f;

            }
        }
    }
    /// <summary>
    /// Calling this again while running restarts the timer from zero and overwrites every stored
    /// setting.
    /// </summary>
    public void Active(float activeTime, float antiRateActive, float damage, CharacterData.KindOfEnemy kindOfEnemy)
    {

        _isRunning = true;
        t = 0;
        IsStillAnti = true;
        _activeTime = activeTime;
        AntiRateActive = antiRateActive;
        DamageAntiReduction = damage;
        _kindOfEnemy = kindOfEnemy;
        Gamemanager.Instance.AddStatus(EnemyStates.CharacterStatus.ANTIDAMAGE, GetComponent<Character>());
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (IsStillAnti)
        {
            if (collision.gameObject.tag != StaticDatagame.BoxAttackTag)
            {
                return;
            }
            // Attacks from the same KindofEnemy are ignored, so units on the same side never
            // trigger a reflection.
            if (collision.gameObject.GetComponentInParent<Character>().Data.KindofEnemy == gameObject.GetComponent<Character>().Data.KindofEnemy)
            {
                return;
            }

            GetAntiAtack(collision);
        }
    }

    void GetAntiAtack(Collider2D collision)
    {
        // Skipped when the attacking box reports IsAttacked, or when the roll against
        // AntiRateActive fails.
        if (!collision.GetComponent<DamageOnTouch>().IsAttacked && UltiGenerics.RandomMinTwice(AntiRateActive))
        {
            // Reflected damage is the attacker's AttackDamge scaled by what remains after the
            // reduction percent. Reduction 30 with attack 50 gives 0.7 * 50 = 35. Health receives
            // the value truncated to int, while the floating text gets the float.
            float damage = (1 - DamageAntiReduction / 100) * collision.gameObject.GetComponent<DamageOnTouch>().Character.Data.AttackDamge;
            if (collision.gameObject.GetComponentInParent<Character>().Data.CurrentHealth > 0)
            {
                collision.gameObject.GetComponentInParent<Health>().Damage((int)damage, _kindOfEnemy);
                if (collision.gameObject.GetComponentInParent<DamageFloatingController>())
                {
                    collision.gameObject.GetComponentInParent<DamageFloatingController>().CreateDamageText(damage, _kindOfEnemy, DamageFloatingController.StateDamage.POISON);
                }
            }
        }

    }
}
