// The shown name of one enemy card (Language/Languger, one line per enemy id).
public class NameEnemyData
{
    public string nameEnemy;

    public NameEnemyData(string _nameEnemy)
    {
        nameEnemy = _nameEnemy;
    }
}
