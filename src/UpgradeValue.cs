// What an enemy card upgrade is worth; Gamemanager.RefreshEnemyCard takes one and reads nothing from it.
public class UpgradeValue
{
}
