/*
 * Runs one unit's attack cycle: Attack starts it, and a per-tick loop started from Start times it
 * against the attack clip's length. During a cycle the loop shows the attack effect at the halfway
 * point, spawns at most one projectile once AttackTime has passed, and at the end returns the unit
 * to Idle. Attack and the loop share _isRun, _time, _countdownTime, _isFire and _vec, plus the
 * Attack/Idle state on the character data, which also gates new attacks. Nothing advances while
 * paused, frozen or dead.
 */
using MEC;
using System;
using UnityEngine;

public class AttackControllerCharacter : CharaterAbility
{
    #region Fields
    protected bool _isRun;

    public Transform BulletPosition;

    public GameObject Bullet, AttackEffect;
    
    /// <summary>
    /// Seconds elapsed in the current cycle; _countdownTime below is the cycle length, taken from
    /// the attack clip's duration.
    /// </summary>
    protected float _time = 0f;

    protected float _countdownTime = 0f;

    /// <summary>
    /// Set by Attack and cleared after the spawn attempt, which limits each cycle to one
    /// projectile.
    /// </summary>
    protected bool _isFire = false;
    public float DelayTimeStartEffect;
    protected bool _isCreatAttackEffect = false;

    protected Vector3 _vec;

    /// <summary>
    /// Lets the AttackEffect be shown once per cycle; re-armed when the cycle ends.
    /// </summary>
    protected bool IsActiveWhenAttack = true;

    /// <summary>
    /// Seconds into the cycle after which the projectile spawns; the loop clamps it to the cycle
    /// length.
    /// </summary>
    public float AttackTime;
    #endregion
    #region Methods


    protected virtual void Start()
    {
        base.Start();
        Timing.RunCoroutine(UltiGenerics._EmulateUpdate(MyAttackControllerUpdate, this).CancelWith(gameObject));
    }
    protected virtual void MyAttackControllerUpdate()
    {
        if (StaticDatagame.IsPause)
        {
            return;
        }
        if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Frozen 
            || Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Dead)
        {
            return;
        }
        // Both clamps write back to the public fields, so a value lowered for a short clip stays
        // lowered for later attacks; AttackTime 1.5 with a 1.0 s cycle becomes 1.0.
        if (_isRun)
        {
            if (DelayTimeStartEffect > _countdownTime)
            {
                DelayTimeStartEffect = _countdownTime;
            }
            if (AttackTime > _countdownTime)
            {
                AttackTime = _countdownTime;
            }
            // At the end of the cycle the unit goes Idle; touch-damage flags are reset only when
            // IsAttackInRange is false.
            if (_time < _countdownTime)
            {
                _time += Time.deltaTime;
            }
            else
            {
                IsActiveWhenAttack = true;
                _isRun = false;
                _time = 0f;
                Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                if (!Character.Data.IsAttackInRange)
                {
                    Reset();
                }
                _animation.Idle();
            }

            // Moving to Idle halfway through lifts the Attack-state guard in Attack, so a new
            // attack can start before this cycle's timer finishes.
            if (_time >= _countdownTime/2f && IsActiveWhenAttack && AttackEffect != null)
            {
                IsActiveWhenAttack = false;
                AttackEffect.SetActive(true);
                Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
            }

            if (BulletPosition != null)
            {

                // Units without a BulletPosition never spawn a projectile. The bullet keeps
                // identity rotation when facing Left and is turned 180 degrees about y otherwise.
                if (_time > AttackTime && _isFire)
                {
                    try
                    {
                        GameObject bullet;

                        var direct = Character.Data.Direction;
                        if (direct == CharacterData.MovingDirection.Left)
                        {
                            bullet =  Instantiate(Bullet, BulletPosition.position, Quaternion.identity);
                        }
                        else
                        {
                            bullet = Instantiate(Bullet, BulletPosition.position, Quaternion.Euler(0f, 180f, 0f));
                        }

                        // Arrow-tagged bullets use MutaneOnTouch and pass true to Fire; others use
                        // DamageOnTouch and pass false. Damage is AttackDamge scaled by the bonus
                        // and truncated to int: 40 with a 0.25 bonus gives 50.
                        if (bullet.tag == "Arrow")
                        {
                            bullet.GetComponent<MutaneOnTouch>().Character = GetComponent<Character>();
                            bullet.GetComponent<MutaneOnTouch>().DamageCaused =
                                (int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent));
                            bullet.GetComponent<BulletController>().Fire(Character.Data.Direction,
                                Character.Data.KindofEnemy,
                                transform, _vec,true);
                        }
                        else
                        {
                            bullet.GetComponent<DamageOnTouch>().Character = GetComponent<Character>();
                            bullet.GetComponent<DamageOnTouch>().DamageCaused =
                                (int)(Character.Data.AttackDamge * (1 + Character.IncreaseAttackDamgePercent));
                            bullet.GetComponent<BulletController>().Fire(Character.Data.Direction,
                                Character.Data.KindofEnemy,
                                transform, _vec, false);
                        }

                        // Clearing the bonus after a successful fire makes it apply to this
                        // projectile only.
                        Character.IncreaseAttackDamgePercent = 0;
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {

                        // Cleared even when spawning throws, so a failed spawn is not retried in
                        // the same cycle.
                        _isFire = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts a cycle unless the unit is already in the Attack state; critical and poison skill
    /// components fire on each started attack when present. The aim point _vec leads a moving
    /// target by (1 + AttackTime) * speed.
    /// </summary>
    public virtual void Attack(float x = 0, float y = 0, float speed = 0)
    {

        if (Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Attack)
        {
            return;
        }
        GetComponent<HealthBar>().HideHeathBar();
        if (GetComponent<CriticalSkillController>())
        {
            GetComponent<CriticalSkillController>().Active(GetComponent<Character>().Data.KindofEnemy);
        }
        if (GetComponent<PoisonSkillIncreaseController>())
        {
            GetComponent<PoisonSkillIncreaseController>().Active(GetComponent<Character>().Data.KindofEnemy);
        }
        if (gameObject.tag == "BuffSupporter")
        {
          
            // ActivePassive is evaluated first, and the heal-target search runs only when it
            // returns true. Either way a BuffSupporter plays the literal Attack clip without the
            // loop change or random variant of AnimationController.Attack; only this branch also
            // fires the character's enemy skill.
            if (GetComponent<SkillPassiveBaseController>().ActivePassive()
                && GetComponent<HealingHealSkillPassiveController>().GetTarget(StaticDatagame.Target, Character.Data.KindofEnemy) != null)
            {
                _vec = new Vector3(x - (1 + AttackTime) * speed, y, 0f);
                _isFire = true;
                _isCreatAttackEffect = true;
                _isRun = true;
                var countAnimation = _animation.AnimationName.Length;
                Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Attack);
                _animation.PlayAnimationWithName("Attack");
                PlayAbilityStartSfx();
                // The cycle length is the duration stored for AttackName; if no clip matches,
                // _countdownTime keeps its previous value, which is 0 before any match.
                for (int i = 0; i < countAnimation; i++)
                {
                    if (_animation.AttackName.Equals(_animation.AnimationName[i]))
                    {
                        _countdownTime = _animation.AnimationDuration[i];
                        break;
                    }
                }
                Character.EnemySkillController.ActiveSkill(Character.Data.KindofEnemy);
            }
            else
            {
                _vec = new Vector3(x - (1 + AttackTime) * speed, y, 0f);
                _isFire = true;
                _isCreatAttackEffect = true;
                _isRun = true;
                var countAnimation = _animation.AnimationName.Length;
                Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Attack);
                _animation.PlayAnimationWithName( "Attack");
                PlayAbilityStartSfx();
                for (int i = 0; i < countAnimation; i++)
                {
                    if (_animation.AttackName.Equals(_animation.AnimationName[i]))
                    {
                        _countdownTime = _animation.AnimationDuration[i];
                        break;
                    }
                }
            }

        }
        else
        {
            _vec = new Vector3(x - (1 + AttackTime) * speed, y, 0f);
            _isFire = true;
            _isCreatAttackEffect = true;
            _isRun = true;
            var countAnimation = _animation.AnimationName.Length;
            Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Attack);
            // AnimationController.Attack may switch AttackName to a random variant, so it runs
            // before the lookup below to time the clip actually played.
            _animation.Attack();
            PlayAbilityStartSfx();
            for (int i = 0; i < countAnimation; i++)
            {
                if (_animation.AttackName.Equals(_animation.AnimationName[i]))
                {
                    _countdownTime = _animation.AnimationDuration[i];
                    break;
                }
            }
            Character.EnemySkillController.ActiveSkill(Character.Data.KindofEnemy);
        }
        
    }
    /// <summary>
    /// Calls ResetIsAttackedValue on every DamageOnTouch on this object and its children.
    /// </summary>
    protected void Reset()
    {
        var checkDameOnTouchs = GetComponentsInChildren<DamageOnTouch>();
        foreach (var damageOnTouch in checkDameOnTouchs)
        {
            damageOnTouch.ResetIsAttackedValue();
        }
    }
    #endregion
    /// <summary>
    /// Schedules a return to Idle after the named clip's stored duration divided by the current
    /// timeScale, using MEC's CallDelayed; nothing is scheduled when the clip is missing or for
    /// enemy ids 11 and 17.
    /// </summary>
    protected void AttackNoLoop(int enemyId, string attackName = "Attack")
    {
        if (enemyId == 11 || enemyId == 17)
        {
            return;
        }
        if (CheckExistAniamtion(enemyId, attackName))
        {
            Timing.CallDelayed(GetDurationAnimation(enemyId, attackName) / GetComponent<Spine.Unity.SkeletonAnimation>().timeScale, () =>
            {

                GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
            });
        }
    }

    protected bool CheckExistAniamtion(int enemyId, string nameAnimation)
    {
        var anims = GetComponent<AnimationController>().AnimationName;
        foreach (var anim in anims)
        {
            if (anim == nameAnimation)
            {
                return true;
            }       
        }
        return false;
       
    }

    /// <summary>
    /// Returns the duration at the first index whose name matches, or 0 when the name is absent.
    /// </summary>
    protected float GetDurationAnimation(int enemyId, string AnimationName)
    {
        var animcontroller = GetComponent<AnimationController>();
        for (int i = 0; i < animcontroller.AnimationName.Length; i++)
        {
            if (animcontroller.AnimationName[i] == AnimationName)
            {
                return animcontroller.AnimationDuration[i];
            }
        }

        return 0f;
    }
}
