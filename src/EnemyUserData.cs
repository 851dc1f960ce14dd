// One card the player has found: its enemy id, card level, cards collected toward the next level and rarity.
using System;

[Serializable]
public class EnemyUserData
{
    public int EnemyId;
    public int EnemyLevel;
    public int EnemyCard;
    public string Type;

    public EnemyUserData(int _enemyId, int _enemyLevel, int _enemyCard, string _type)
    {
        EnemyId = _enemyId;
        EnemyLevel = _enemyLevel;
        EnemyCard = _enemyCard;
        Type = _type;
    }
}
