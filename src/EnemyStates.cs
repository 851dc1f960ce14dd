/// <summary>
/// Holds enums shared by characters: CharacterConditions, the states of CharacterData's state
/// machine, and CharacterStatus, the markers kept in its Status list.
/// </summary>
public class EnemyStates
{
    public enum CharacterConditions
    {
        Idle,
        Moving,

        //field
        Attack,
        Dead,
        Defence,

        //boss,
        Frozen,
        BangBall,
        Wrathful
    }

    public enum CharacterStatus
    {
        NORMALIZE,

        //field
        POISON,
        REVIVAL,
        FROZEN,
        //boss
        SLOW,
        SPEED,
        DEFENCE,
        POWERFUL,
        ANTIDAMAGE,
        OVERRANGE,
    }
}
