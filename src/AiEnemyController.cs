/*
 * Runs one AI unit's decisions on each tick: pick a target, then attack it, wait out the cooldown,
 * or walk toward it, forwarding each action to the sibling move, idle and attack controllers held
 * by the base class. The target comes from the GetTarget override below, which narrows the base
 * rules when the unit has the OVERRANGE status. Choices read and write the shared character state,
 * so the attack controller's switch to Attack and back to Idle steers later ticks here. Nothing
 * runs while paused or while the unit is dead or frozen.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class AiEnemyController : EnemyBaseController
{
    #region References
    
    #endregion

    #region Properties
    #endregion

    #region Methods

    /// <summary>
    /// base.Start must come first, since it caches the controllers and transform that MyUdate uses.
    /// CancelWith(gameObject) ties the coroutine's lifetime to this GameObject.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        Timing.RunCoroutine(UltiGenerics._EmulateUpdate(MyUdate, this).CancelWith(gameObject));
    }
    protected virtual void MyUdate()
    {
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

        // If GetTarget throws, the exception is swallowed and _target keeps its value from the
        // previous tick, because the assignment never ran; the finally block repeats the tower
        // fallback so a non-Alien unit still gets the tower when that old value is null.
        try
        {
            _target = GetTarget(_attackControllerCharacter.Character.Data.TargetLand, _attackControllerCharacter.Character.Data.KindofEnemy);

            if (_target == null && gameObject.tag != "Alien")
            {
                _target = Gamemanager.Instance.GetTowerTranform(_attackControllerCharacter.Character.Data.KindofEnemy);
            }
        }
        catch
        {
        }
        finally
        {
            if (_target == null && gameObject.tag != "Alien")
            {
                _target = Gamemanager.Instance.GetTowerTranform(_attackControllerCharacter.Character.Data.KindofEnemy);
            }
        }
        // Without a target only Alien units keep walking; any other unit stays as it is this tick.
        if (_target == null)
        {
            if (gameObject.tag == "Alien")
            {
                PlayMove();
                Move();
                _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
            }

            return;
        }

        // Range is measured on x only, since Distance ignores y. IsAvaiableAttack is the cooldown
        // gate, and its timer only advances on ticks that reach it, that is while a target is in
        // range.
        if (Distance(_target.localPosition,_tranform.localPosition) < _attackControllerCharacter.Character.Data.AttackRange)
        {

            if (IsAvaiableAttack())
            {
                // A suicide unit stops and makes its own attack call, then still issues the shared
                // attack below on the same tick.
                if (gameObject.GetComponent<SuicideIdentifier>())
                {
                    GetComponent<SuicideAnimationController>().IsStopMoving = true;
                    GetComponent<SuicideAnimationController>().Attack();
                }
                // A Wrathful unit returns to Idle with its touch-damage flag reset before the
                // attack is issued.
                if (gameObject.tag == "HaveWrathful" && _attackControllerCharacter.Character.Data.State.CurrentState == EnemyStates.CharacterConditions.Wrathful)
                {
                    GetComponentInChildren<DamageOnTouch>().ResetIsAttackedValue();
                    _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                }
                // A moving target's Speed is passed as a lead with its sign set by side, and the
                // attack controller aims at x - (1 + AttackTime) * speed. With target x 5, Speed 2
                // and AttackTime 0.5, an Enemy-side attacker passes -2 and aims at 8, while a
                // Player-side one passes 2 and aims at 2.
                if (_attackControllerCharacter.Character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                {
                    if (_target.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Moving)
                    {
                        Attack(_target.localPosition.x, _target.localPosition.y, -_target.GetComponent<Character>().Data.Speed);
                    }
                    else
                    {
                        Attack(_target.localPosition.x, _target.localPosition.y);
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
                        Attack(_target.localPosition.x, _target.localPosition.y);
                    }
                }
            }
            else
            {
                // During the cooldown a stopped suicide unit keeps repeating its attack call;
                // others fall back to Idle, except that an Attack state is left alone so a running
                // attack cycle is not cut short.
                if (gameObject.GetComponent<SuicideIdentifier>() && GetComponent<SuicideAnimationController>().IsStopMoving)
                {
                    GetComponent<SuicideAnimationController>().Attack();
                    return;
                }
                if (_attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Idle && _attackControllerCharacter.Character.Data.State.CurrentState != EnemyStates.CharacterConditions.Attack)
                {
                    Idle();
                    _attackControllerCharacter.Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                }
            }
        }
        else
        {
            // Out of range, a HaveWrathful unit chasing a non-tower target fires its Wrathful
            // passive when IsActived is true and the x distance is above 1.8 and at most 2.1 times
            // AttackRange; with AttackRange 3 that band is 5.4 to 6.3.
            if (_target.gameObject.tag != StaticDatagame.TowerTag && gameObject.tag == "HaveWrathful")
            {
                var basedis = Distance(_target.localPosition, _tranform.localPosition);
                if (basedis <= 2.1 * _attackControllerCharacter.Character.Data.AttackRange && basedis > 1.8f * _attackControllerCharacter.Character.Data.AttackRange && GetComponent<WrathfulSkillPassiveController>().IsActived)
                {
                    GetComponent<WrathfulSkillPassiveController>().Active(GetComponent<Character>().Data.KindofEnemy);
                }
            }
            if (gameObject.GetComponent<SuicideIdentifier>() && GetComponent<SuicideAnimationController>().IsStopMoving)
            {
                GetComponent<SuicideAnimationController>().Attack();
                return;
            }
            // Only Moving and Idle units walk; other states such as Attack or Wrathful stay put
            // this tick.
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

    /// <summary>
    /// A Player unit considers enemies with a larger world x and an Enemy unit considers players
    /// with a smaller one, across every land in target; under OVERRANGE only candidates carrying an
    /// OverRangerSkillController count.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        List<Transform> listTaget = new List<Transform>();
        if (Gamemanager.Instance.CheckStatus(EnemyStates.CharacterStatus.OVERRANGE, GetComponent<Character>()))
        {
            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                foreach (var land in target)
                {
                    foreach (var enemyTranform in Gamemanager.Instance.EnemyDataPosition[land])
                    {
                        if (_tranform.position.x < enemyTranform.position.x && enemyTranform.GetComponent<OverRangerSkillController>())
                        {
                            listTaget.Add(enemyTranform);
                        }
                    }
                }
            }
            else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
            {
                foreach (var land in target)
                {
                    foreach (var palyerTransfrom in Gamemanager.Instance.PlayerDataPosition[land])
                    {
                        if (_tranform.position.x > palyerTransfrom.position.x && palyerTransfrom.GetComponent<OverRangerSkillController>())
                        {
                            listTaget.Add(palyerTransfrom);
                        }
                    }
                }
            }
        }
        else
        {
            if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
            {
                foreach (var land in target)
                {
                    foreach (var enemyTranform in Gamemanager.Instance.EnemyDataPosition[land])
                    {
                        if (_tranform.position.x < enemyTranform.position.x)
                        {
                            listTaget.Add(enemyTranform);
                        }
                    }
                }
            }
            else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
            {
                foreach (var land in target)
                {
                    foreach (var palyerTransfrom in Gamemanager.Instance.PlayerDataPosition[land])
                    {
                        if (_tranform.position.x > palyerTransfrom.position.x)
                        {
                            listTaget.Add(palyerTransfrom);
                        }
                    }
                }
            }
        }
        // Sorted farthest first by 2D local distance, so LastOrDefault gives the nearest, or null
        // when none qualify. An Alien drops the farthest only if it is tagged Tower, so a lone
        // tower leaves an empty list and null is returned.
        listTaget = listTaget.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();


        if (this.gameObject.tag == "Alien" && listTaget.Count > 0 && listTaget[0].gameObject.tag.Equals("Tower"))
        {
            listTaget.RemoveAt(0);
        }

        return listTaget.LastOrDefault();
    }
    #endregion


}
