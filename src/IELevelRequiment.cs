// The level an effect needs before it works; its value is compared with a unit's or the player's level.
public enum IELevelRequiment
{
    Level1 = 1
}
