/*
 * Base for unit controllers: Start caches the sibling move, attack and idle controllers and the
 * transform, thin wrappers forward actions to them, and shared helpers choose a target, measure
 * distance and gate attacks by cooldown. Subclasses drive these from their own tick loop.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBaseController : MonoBehaviour
{
    #region Fields

    #region References

    protected MovingControllerCharacter _movingControllerCharacter;

    protected AttackControllerCharacter _attackControllerCharacter;

    protected IdleControllerCharacter _idleControllerCharacter;

    #endregion


    public Transform _target;

    protected Transform _tranform;

    private float _timeAttack = 0f;

    private bool _isFirstAttack = false;
    #endregion

    #region Properties
    /// <summary>
    /// Setting this false grants one more immediate attack from IsAvaiableAttack.
    /// </summary>
    public bool IsFirstAttack
    {
        get { return _isFirstAttack; }
        set { _isFirstAttack = value; }
    }
    #endregion

    #region Methods

    protected virtual void Start()
    {
        _movingControllerCharacter = GetComponent<MovingControllerCharacter>();
        _attackControllerCharacter = GetComponent<AttackControllerCharacter>();
        _idleControllerCharacter = GetComponent<IdleControllerCharacter>();
        _tranform = transform;
    }

    protected virtual void Attack(float x = 0f, float y = 0f, float speed = 0)
    {
        _attackControllerCharacter.Attack(x, y, speed);
    }

    protected virtual void Move()
    {
        _movingControllerCharacter.Move();
    }
    protected virtual void PlayMove()
    {
        _movingControllerCharacter.PlayMove();
    }

    protected virtual void Idle()
    {
        _idleControllerCharacter.PlayIdle();
    }
    /// <summary>
    /// Candidates are other-side units ahead on world x across the listed lands, skipping null
    /// entries, sorted farthest first by 2D local distance. For distances 2, 5 and 9 the order is
    /// 9, 5, 2: the default returns 2, a Balloon returns 9, and an Alien drops 9 and returns 2, or
    /// null if it had only one candidate.
    /// </summary>
    protected virtual Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        List<Transform> listTaget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var land in target)
            {
                foreach (var enemyTranform in Gamemanager.Instance.EnemyDataPosition[land])
                {
                    if (enemyTranform != null)
                    {
                        if (_tranform.position.x < enemyTranform.position.x)
                        {

                            listTaget.Add(enemyTranform);
                        }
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
                    if (palyerTransfrom != null)
                    {
                        if (_tranform.position.x > palyerTransfrom.position.x)
                        {
                            listTaget.Add(palyerTransfrom);
                        }
                    }
                }
            }
        }

        listTaget = listTaget.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();

        if (gameObject.tag == "Balloon")
        {
            return listTaget.FirstOrDefault();
        }

        if (this.gameObject.tag == "Alien" && listTaget.Count > 0)
        {

            listTaget.RemoveAt(0);
            if (listTaget.Count == 0)
            {
                return null;
            }

        }
        return listTaget.LastOrDefault();
    }
    

    /// <summary>
    /// Full 2D distance; Distance below compares x only and is the one used for range checks.
    /// </summary>
    public float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }


    #endregion
    protected float Distance(Vector2 target, Vector2 position)
    {
        return Mathf.Abs(target.x - position.x);
    }

    /// <summary>
    /// A unit tagged NoMove skips the free first strike. Otherwise the first call returns true at
    /// once; later calls add deltaTime and return false until the total reaches CountDowntime, then
    /// reset and return true. Time only accrues on ticks that call this.
    /// </summary>
    protected bool IsAvaiableAttack()
    {
        if (gameObject.tag == "NoMove")
        {
            _isFirstAttack = true;
        }
        if (!IsFirstAttack)
        {
            IsFirstAttack = true;
            return true;
        }
        if (_timeAttack < _attackControllerCharacter.Character.Data.CountDowntime)
        {
            _timeAttack += Time.deltaTime;
            return false;
        }
        _timeAttack = 0f;

        return true;
    }
}
