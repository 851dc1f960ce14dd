/*
 * One enemy card kind (Data/DataEnemy, one line per enemy id): its rarity Type ("Common", "Rare", "Epic",
 * "Legendary"), the land it stands on (KindOfEnemy: "Ground", "Fly" or "Spell"), its hero type for the AI
 * (TypeHero: "Tank", "Range", "Fly", "Spell"), the lands it attacks, its mana cost and card reload time, movement
 * and attack values, and its skills with the card level that unlocks each.
 */
using System.Collections.Generic;

public class Enemydata
{
    public int Id;
    public string Type;
    public string KindOfEnemy;
    public string TypeHero;
    public List<string> Target;
    public bool IsAttackRange;
    public float Mana;
    public float ReloadTime;
    public float MoveSpeed;
    public float AttackRange;
    public float TimeBetweenAttack;
    public List<int> Skill;
    public List<int> LevelUpgradeSkill;

    public Enemydata(int _id, string _type, string _kindOfEnemy, string _typeHero, List<string> _target, bool _isAttackRange,
        float _mana, float _reloadTime, float _moveSpeed, float _attackRange, float _timeBetweenAttack, List<int> _skill, List<int> _levelUpgradeSkill)
    {
        Id = _id;
        Type = _type;
        KindOfEnemy = _kindOfEnemy;
        TypeHero = _typeHero;
        Target = _target;
        IsAttackRange = _isAttackRange;
        Mana = _mana;
        ReloadTime = _reloadTime;
        MoveSpeed = _moveSpeed;
        AttackRange = _attackRange;
        TimeBetweenAttack = _timeBetweenAttack;
        Skill = _skill;
        LevelUpgradeSkill = _levelUpgradeSkill;
    }
}
