/*
 * Holds a tower's level, health and upgrade experience as three integers with pass-through
 * properties.
 */
using UnityEngine;

public class TowerData  {
	private int level;
    private int health;
    private int expUpgrade;

	public TowerData() { }
	public TowerData(int level, int health, int expUpgrade)
	{
		this.Level = level;
        this.Health = health;
        this.ExpUpgrade = expUpgrade;
	}

    public int Level
    {
        get
        {
            return level;
        }

        set
        {
            level = value;
        }
    }

    public int Health
    {
        get
        {
            return health;
        }

        set
        {
            health = value;
        }
    }

    public int ExpUpgrade
    {
        get
        {
            return expUpgrade;
        }

        set
        {
            expUpgrade = value;
        }
    }

    /// <summary>
    /// Joins the values with hyphens: level 2, health 500 and expUpgrade 120 give "2-500-120". A
    /// negative value adds its own minus sign next to the separator.
    /// </summary>
    public override string ToString()
    {
        return level + "-" + health + "-" + expUpgrade;
    }
}
