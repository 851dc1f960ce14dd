/*
 * Serializable record of one character's stats, targeting lands, level and id, with its own state
 * machine and status list; the constructors fill the fields and start CurrentHealth at the given
 * health.
 */
using System.Collections.Generic;

[System.Serializable]
public class CharacterData
{
    public enum KindOfEnemy
    {
        Player,
        Enemy
    }

    public enum MovingDirection
    {
        Left,
        Right
    }

    public MovingDirection Direction;
    public KindOfEnemy KindofEnemy;
    public List<string> TargetLand;
    public string CharacterLand = "ground";

    //du lieu mac dinh cho quai
    public string CharacterType = "Tank";
    public float CountDowntime;
    public float Health;
    public float AttackDamge;
    public float Speed;
    public float AttackRange;

    /// <summary>
    /// Both constructors set this to the health argument, the same value given to Health.
    /// </summary>
    public float CurrentHealth;

    public string Type;

    /// <summary>
    /// Each instance gets its own state machine, starting in Idle.
    /// </summary>
    public StateMachine<EnemyStates.CharacterConditions> State = new StateMachine<EnemyStates.CharacterConditions>(EnemyStates.CharacterConditions.Idle);
    public List<EnemyStates.CharacterStatus> Status = new List<EnemyStates.CharacterStatus>();

    public int EnemyLevel;
    public bool IsAttackInRange = false;

    public int IdEnemy;

    /// <summary>
    /// Copies the target list into a new list, so later changes to the caller's list do not reach
    /// this character; a null list throws.
    /// </summary>
    public CharacterData(int enemyLevel, float health, float countdownTime, float attackDamage, float speed, float attackRange, List<string> target, string characterLand, string typeHero, string type, bool isAttackInRange,int _idEnemy, MovingDirection direction = MovingDirection.Left, KindOfEnemy kind = KindOfEnemy.Player)
    {
        Health = health;
        Speed = speed;
        CountDowntime = countdownTime;
        AttackDamge = attackDamage;
        AttackRange = attackRange;
        Direction = direction;
        KindofEnemy = kind;
        CurrentHealth = health;
        Type = type;
        TargetLand = new List<string>(target);
        CharacterLand = characterLand;
        EnemyLevel = enemyLevel;
        IsAttackInRange = isAttackInRange;
        CharacterType = typeHero;
        IdEnemy = _idEnemy;
    }

    /// <summary>
    /// Sets none of EnemyLevel, IdEnemy, Type, IsAttackInRange or CharacterType, so they keep 0,
    /// null, false and "Tank".
    /// </summary>
    public CharacterData(float health, float countdownTime, float attackDamage, float speed, float attackRange, List<string> target,
        string characterLand, MovingDirection direction = MovingDirection.Left, KindOfEnemy kind = KindOfEnemy.Player)
    {
        Health = health;
        Speed = speed;
        CountDowntime = countdownTime;
        AttackDamge = attackDamage;
        AttackRange = attackRange;
        Direction = direction;
        KindofEnemy = kind;
        CurrentHealth = health;
        TargetLand = new List<string>(target);
        CharacterLand = characterLand;
    }
}
