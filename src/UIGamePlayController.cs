/*
 * Fills a tower's level, health and icon labels for either the enemy side or the player side from
 * Gamemanager's data, always using the same serialized icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGamePlayController : MonoBehaviour
{
    public Text Health;
    public Image Icon;
    public Text Level;
    [SerializeField]
    private Sprite Sprite_Icon;

    public UIGamePlayController(string health, string level, Sprite icon = null)
    {
        Health.text = health;
        Icon.sprite = icon;
        Level.text = level;
    }

    public UIGamePlayController()
    {
    }

    /// <summary>
    /// On the enemy side, the current level's gameplan entry gives the tower level GSLevelTower,
    /// which indexes DataTowers for health. On the player side, LevelUserInfomation indexes
    /// DataTowers directly. Both level labels are DisplayLevel followed by the level number.
    /// </summary>
    public void Load(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            var valueLevel = Gamemanager.Instance.LevelTowerEnemyGameplan[Gamemanager.Instance.UserData.CurrentLevel]
                .GSLevelTower;
            Level.text = StaticDatagame.DisplayLevel + valueLevel;
            Health.text = string.Empty +
                          Gamemanager.Instance.DataTowers[valueLevel].Health;
            Icon.sprite = Sprite_Icon;
        }
        else
        {
            Level.text = StaticDatagame.DisplayLevel + Gamemanager.Instance.UserData.LevelUserInfomation;
            Health.text = Gamemanager.Instance.DataTowers[Gamemanager.Instance.UserData.LevelUserInfomation]
                .Health.ToString();
            Icon.sprite = Sprite_Icon;
        }
    }

    /// <summary>
    /// Same as Load, except that enemy health is read from DataTowersTutorial; the player side
    /// still uses DataTowers.
    /// </summary>
    public void LoadForTutorial(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            var valueLevel = Gamemanager.Instance.LevelTowerEnemyGameplan[Gamemanager.Instance.UserData.CurrentLevel]
                .GSLevelTower;
            Level.text = StaticDatagame.DisplayLevel + valueLevel;
            Health.text = string.Empty +
                          Gamemanager.Instance.DataTowersTutorial[valueLevel]
                              .Health;
            Icon.sprite = Sprite_Icon;
        }
        else
        {
            Level.text = StaticDatagame.DisplayLevel + Gamemanager.Instance.UserData.LevelUserInfomation;
            Health.text = Gamemanager.Instance.DataTowers[Gamemanager.Instance.UserData.LevelUserInfomation]
                .Health.ToString();
            Icon.sprite = Sprite_Icon;
        }
    }
}
