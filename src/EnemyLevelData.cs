// One level of one enemy card (EnemyData/<id>, line n = level n): its health and damage, and the cards
// needed to reach that level from the one before.
public class EnemyLevelData
{
    public float health;
    public float damage;
    public float cardUpgrade;

    public EnemyLevelData(float _health, float _damage, float _cardUpgrade)
    {
        health = _health;
        damage = _damage;
        cardUpgrade = _cardUpgrade;
    }
}
