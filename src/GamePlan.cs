// One turn of a level's game plan: the enemy the other side sends, at which card level, after how many
// seconds, and the time scale of the battle.
using System;

[Serializable]
public class GamePlan
{
    public int IdEnemy;
    public int LevelEnemy;
    public float Time;
    public float TimeScale;

    public GamePlan(int _idEnemy, int _levelEnemy, float _time, float _timeScale)
    {
        IdEnemy = _idEnemy;
        LevelEnemy = _levelEnemy;
        Time = _time;
        TimeScale = _timeScale;
    }
}
