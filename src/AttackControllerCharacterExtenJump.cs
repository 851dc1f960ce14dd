/*
 * Times and resolves one attack at a time, as either a normal attack or a "Skill" jump attack,
 * chosen by IsAvaiableJumpAttack. The AI controller sets that flag before calling Attack. Attack
 * records the aim point, starts the timer and takes its length from the chosen animation's
 * duration. MyAttackControllerUpdate then advances the timer each frame: it shows the attack
 * effect at the halfway point, spawns one bullet once AttackTime has passed, and returns to Idle
 * at the end. After a jump attack, it also moves the unit forward by AttackRange.
 */
using UnityEngine;
using MEC;
using System;

public class AttackControllerCharacterExtenJump : AttackControllerCharacter
{
    /// <summary>
    /// Set by the AI controller before each Attack call. It is read both in Attack and when the
    /// attack timer finishes.
    /// </summary>
    [HideInInspector] public bool IsAvaiableJumpAttack;
    public AudioClip audioJumpAttack;
    /// <summary>
    /// Delay in seconds, from 0 to 5, between starting a jump attack and playing audioJumpAttack.
    /// </summary>
    [Range(0,5)]public float delayPlayAudioJumpAttack;
    #region UNITY
    protected override void Start()
    {
        base.Start();
    }

    protected override void MyAttackControllerUpdate()
    {
        if (StaticDatagame.IsPause)
        {
            return;
        }
        if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Frozen ||
            Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Dead)
        {
            return;
        }
        if (_isRun)
        {
            // The effect delay and the fire time are clamped to the attack length, so the bullet
            // can still fire within a short animation.
            if (DelayTimeStartEffect > _countdownTime)
            {
                DelayTimeStartEffect = _countdownTime;
            }
            if (AttackTime > _countdownTime)
            {
                AttackTime = _countdownTime;
            }
            if (_time < _countdownTime)
            {
                _time += Time.deltaTime;
            }
            else
            {
                
                // Re-armed at the end so the next attack can trigger its halfway effect again.
                IsActiveWhenAttack = true;

                _isRun = false;
                _time = 0;
                Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);

                // The parent's Reset is skipped while the target is still in range.
                if (!Character.Data.IsAttackInRange)
                {
                    Reset();
                }
                _animation.Idle();
                if (IsAvaiableJumpAttack)
                {
                    // The 0.05 s delay lets the idle animation start before the teleport.
                    // Player-kind units move +x by AttackRange and Enemy-kind units move −x.
                    Timing.CallDelayed(0.05f, () =>
                    {
                        if (GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x + GetComponent<Character>().Data.AttackRange, transform.localPosition.y, transform.localPosition.z);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x - GetComponent<Character>().Data.AttackRange, transform.localPosition.y, transform.localPosition.z);
                        }
                    });
                }
            }

            // Fires once per attack, at half the attack length. For example, with a 1 s attack it
            // fires at 0.5 s, and then IsActiveWhenAttack blocks repeats.
            if (_time >= _countdownTime / 2 && IsActiveWhenAttack && AttackEffect != null)
            {
                IsActiveWhenAttack = false;
                AttackEffect.SetActive(true);
                Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
            }
            if (BulletPosition != null && _time > AttackTime && _isFire)
            {
                try
                {
                    GameObject _bullet;
                    // Left-facing units spawn the bullet unrotated. Other units flip it 180°
                    // around y.
                    if (Character.Data.Direction == CharacterData.MovingDirection.Left)
                    {
                        _bullet = Instantiate(Bullet, BulletPosition.position, Quaternion.identity);
                    }
                    else
                    {
                        _bullet = Instantiate(Bullet, BulletPosition.position, Quaternion.Euler(0, 180, 0));
                    }
                    if (_bullet.tag == "Arrow")
                    {
                        _bullet.GetComponent<MutaneOnTouch>().Character = GetComponent<Character>();
                        // Damage is AttackDamge scaled by the bonus. For example, 100 × (1 + 0.25)
                        // gives 125, truncated to an int.
                        _bullet.GetComponent<MutaneOnTouch>().DamageCaused = (int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent));
                        _bullet.GetComponent<BulletController>().Fire(Character.Data.Direction, Character.Data.KindofEnemy, transform, _vec, false);
                    }
                    else
                    {
                        _bullet.GetComponent<DamageOnTouch>().DamageCaused = (int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent));
                        _bullet.GetComponent<BulletController>().Fire(Character.Data.Direction, Character.Data.KindofEnemy, transform, _vec, false);
                    }
                    // The damage bonus applies to a single shot and is cleared afterwards.
                    Character.IncreaseAttackDamgePercent = 0;
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Cleared even if spawning throws, so each Attack call yields at most one
                    // bullet attempt.
                    _isFire = false;
                }
            }

        }
    }
    public override void Attack(float x = 0, float y = 0, float speed = 0)
    {
        // A call during an ongoing attack is ignored, so the current timer and aim are not
        // overwritten.
        if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Attack)
        {
            return;
        }
        if (!IsAvaiableJumpAttack)
        {
            // Leads the aim by (1 + AttackTime) × speed. For example, with x 10, AttackTime 0.5
            // and speed −2, the aim is 10 + 3 = 13.
            _vec = new Vector3(x - (1 + AttackTime) * speed, y, 0);
            _isFire = true;
            _isCreatAttackEffect = true;

            _isRun = true;
            int countAnimation = _animation.AnimationName.Length;
            Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Attack);
            _animation.Attack();
            PlayAbilityStartSfx();
            // Takes the attack length from the duration of the matching animation name. If no name
            // matches, the previous _countdownTime is kept.
            for (int i = 0; i < countAnimation; i++)
            {
                if (_animation.AttackName.Equals(_animation.AnimationName[i]))
                {
                    _countdownTime = _animation.AnimationDuration[i];
                    break;
                }
            }
        }
        else
        {
            _vec = new Vector3(x - (1 + AttackTime) * speed, y, 0);
            _isFire = true;
            _isCreatAttackEffect = true;

            _isRun = true;
            int countAnimation = _animation.AnimationName.Length;
            Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Attack);
            // The jump variant plays the "Skill" animation and its duration instead of the normal
            // attack.
            _animation.PlayAnimationWithName("Skill");
            PlayAbilityStartSfx(audioJumpAttack);
            for (int i = 0; i < countAnimation; i++)
            {
                if ("Skill".Equals(_animation.AnimationName[i]))
                {
                    _countdownTime = _animation.AnimationDuration[i];
                    break;
                }
            }
            // Also triggers the character's enemy skill for its side.
            Character.EnemySkillController.ActiveSkill(Character.Data.KindofEnemy);
        }
    }
    /// <summary>
    /// Overload that plays a given clip after delayPlayAudioJumpAttack. A null clip plays nothing.
    /// </summary>
    protected void PlayAbilityStartSfx(AudioClip audio)
    {
        if (audio != null)
        {
            Timing.CallDelayed(delayPlayAudioJumpAttack, () =>
            {
                // Exceptions are swallowed because the object may have been destroyed during the
                // delay.
                try
                {
                    if (this.gameObject != null)
                    {
                        Singleton<SoundManager>.Instance.PlaySound(audio, transform.position, false);
                    }
                }
                catch (Exception)
                {
                }
            });
        }
    }
    #endregion
}
