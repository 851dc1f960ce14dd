/*
 * Runs a unit that, like the jump unit, chooses each frame between a normal attack, a jump attack
 * and walking, based on distance bands. Inside AttackRange it attacks normally. Between
 * AttackRange and AttackRange * CoefficientDistanceAttack it uses the jump attack through the
 * sibling AttackControllerCharacterExtenJump. Beyond that it walks. Unlike the jump controller, it
 * has no once-only gate and no ghost trail, so it may jump attack every time the attack is
 * available in the outer band.
 */
using UnityEngine;
using System;

public class AiEnemyWrathfulControllerExtension : AiEnemyController
{
    [Header("Setting")]
    public float CoefficientDistanceAttack;
    #region UNITY
    protected override void Start()
    {
        base.Start();
    }

    protected override void MyUdate()
    {

        // Returns early while paused, dead or frozen, so none of the targeting or attack logic
        // runs in those states.
        if (StaticDatagame.IsPause)
        {
            return;
        }
        if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Dead)
        {
            return;
        }
        if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Frozen)
        {
            return;
        }
        try
        {
            // Exceptions from GetTarget are swallowed, and the finally block still falls back to
            // the opposing tower for units not tagged "Alien".
            _target = GetTarget(_attackControllerCharacter.Character.Data.TargetLand, _attackControllerCharacter.Character.Data.KindofEnemy);
            if (_target == null && this.gameObject.tag != "Alien")
            {
                _target = Gamemanager.Instance.GetTowerTranform(_attackControllerCharacter.Character.Data.KindofEnemy);
            }
        }
        catch (Exception) { }
        finally
        {
            if (_target == null && this.gameObject.tag != "Alien")
            {
                _target = Gamemanager.Instance.GetTowerTranform(_attackControllerCharacter.Character.Data.KindofEnemy);
            }

        }

        if (_target == null)
        {
            return;
        }
        // Example: with AttackRange 1.5 and a coefficient of 4, a distance under 1.5 gives a
        // normal attack, 1.5 to 6 gives a jump attack, and 6 or more means walking.
        if (Distance(_target.localPosition, _tranform.localPosition) < _attackControllerCharacter.Character.Data.AttackRange * CoefficientDistanceAttack)
        {
            if (Distance(_target.localPosition, _tranform.localPosition) < _attackControllerCharacter.Character.Data.AttackRange)
            {
                if (IsAvaiableAttack())
                {
                    // The flag must be set before Attack is called, because
                    // AttackControllerCharacterExtenJump reads it there to choose the animation
                    // and whether to activate the skill.
                    GetComponent<AttackControllerCharacterExtenJump>().IsAvaiableJumpAttack = false;
                    if (_attackControllerCharacter.Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                    {
                        if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, -_target.GetComponent<Character>().Data.Speed);
                        }
                        else
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, 0);
                        }
                    }
                    else
                    {
                        if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, _target.GetComponent<Character>().Data.Speed);
                        }
                        else
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, 0);
                        }
                    }
                }
                else
                {
                    if (_attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Idle
                        && _attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Attack)
                    {
                        Idle();
                        _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                    }
                }

            }
            else
            {
                if (IsAvaiableAttack())
                {
                    // Chooses the "Skill" jump attack. When that attack ends, the controller
                    // shifts the unit forward by AttackRange.
                    GetComponent<AttackControllerCharacterExtenJump>().IsAvaiableJumpAttack = true;
                    if (_attackControllerCharacter.Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                    {
                        if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, -_target.GetComponent<Character>().Data.Speed);
                        }
                        else
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, 0);
                        }
                    }
                    else
                    {
                        if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, _target.GetComponent<Character>().Data.Speed);
                        }
                        else
                        {
                            Attack(_target.localPosition.x, _target.localPosition.y, 0);
                        }
                    }
                }
                else
                {
                    // During the cooldown, the unit switches to Idle unless it is already idle or
                    // still in its attack.
                    if (_attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Idle
                        && _attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Attack)
                    {
                        Idle();
                        _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                    }
                }
            }

        }
        else
        {
            // Outside the outer band, a moving unit keeps moving, and an idle one restarts its run
            // animation and becomes Moving. Other states are left unchanged.
            if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
            {
                Move();
            }
            else if (_attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Idle)
            {
                PlayMove();
                Move();
                _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
            }
        }
    }
    #endregion
}
