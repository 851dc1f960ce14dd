/*
 * Runs the six-mode summon row, where slot i keeps card i of the current deck instead of drawing
 * from a queue. The slots come from the inspector array rather than a child lookup. After each
 * summon, UpdateEnemyButtonSixMode locks slots the energy bar cannot afford. During an unskipped
 * tutorial it also shows or hides each slot's last child object, based on whether the slot is
 * affordable, locked or reloading. Spell mode covers MaxSlotBattleDeck slots and marks the casting
 * slot with its X overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySixModeButtonController : EnemyButtonController
{
    public EnemySixModeButtonClickController[] _enemySixModeButtonClickControllerArray;

    private readonly string _enemyimagePath = "EnemyDataImage/";
    private readonly string _enemy = "enemy";
    private readonly string _blackwhite = "blackwhite";
    private readonly string _color = "color";

    /// <summary>
    /// Unity calls this Start rather than the base one, so the base child lookup and its five-slot
    /// setup do not run for this row.
    /// </summary>
    void Start()
    {
        Initialization();
    }
    private void Initialization()
    {
        // Slot i gets deck card i, so the array needs at least CurrentSlotBattleDeck buttons. Each
        // slot starts unlocked and is locked by Reset only when energy is short.
        for (int i = 0; i < StaticDatagame.CurrentSlotBattleDeck; i++)
        {
            UpdateButton(i);
            if (Singleton<GuiLevelController>.Instance.EnergyBarController.EnergyValue < _enemySixModeButtonClickControllerArray[i].EnergytoSpawn)
            {
                _enemySixModeButtonClickControllerArray[i].Reset();
            }
        }
    }
    public void UpdateButton(int i)
    {
        // Called with i below CurrentSlotBattleDeck, the modulo leaves the index unchanged. Every
        // slot gets the shared IconBlackEnemy as its grey icon, while the colored icon is
        // IconEnemy[id - 1].
        int id = Singleton<Gamemanager>.Instance.UserData.BattleDeck[Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck][i % StaticDatagame.CurrentSlotBattleDeck];
        float reloadTime = Singleton<Gamemanager>.Instance.Enemydata[id].ReloadTime;
        _enemySixModeButtonClickControllerArray[i].SetUp((int)Singleton<Gamemanager>.Instance.Enemydata[id].Mana, Singleton<Gamemanager>.Instance.IconBlackEnemy, Singleton<Gamemanager>.Instance.IconEnemy[id - 1], id, Singleton<Gamemanager>.Instance.Enemydata[id].Type, Singleton<Gamemanager>.Instance.Enemydata[id].KindOfEnemy, "LEVEL " + PlayerPrefs.GetInt(StaticDatagame.EnemyLevel + Singleton<Gamemanager>.Instance.Enemydata[id].Id),false, reloadTime);
    }
    public void UpdateEnemyButtonSixMode()
    {
        int Count = _enemySixModeButtonClickControllerArray.Length;
        
        for (int i = 0; i < Count; i++)
        {
            if (Singleton<GuiLevelController>.Instance.EnergyBarController.EnergyValue < _enemySixModeButtonClickControllerArray[i].EnergytoSpawn)
            {
                _enemySixModeButtonClickControllerArray[i].Reset();
                // Reset has just shown the icon, so during an unskipped tutorial this check passes
                // and the slot's last child is hidden.
                if(TutorialController.Instance.StateTutorial==EStateTutorials.PLAYING&&Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial==false)
                {
                    if(_enemySixModeButtonClickControllerArray[i].EnemyIcon.gameObject.activeSelf||_enemySixModeButtonClickControllerArray[i].GetIsRunning())
                    {
                        _enemySixModeButtonClickControllerArray[i].transform.GetChild(_enemySixModeButtonClickControllerArray[i].transform.childCount - 1).gameObject.SetActive(false);
                    }                    
                }
            }
            else
            {
                if(TutorialController.Instance.StateTutorial == EStateTutorials.PLAYING && Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial == false)
                {
                    // An affordable slot shows its last child only when it is neither locked nor
                    // reloading; otherwise that child is hidden.
                    if (!_enemySixModeButtonClickControllerArray[i].EnemyIcon.gameObject.activeSelf && !_enemySixModeButtonClickControllerArray[i].GetIsRunning())
                    {
                        _enemySixModeButtonClickControllerArray[i].transform.GetChild(_enemySixModeButtonClickControllerArray[i].transform.childCount - 1).gameObject.SetActive(true);
                    }
                    else
                    {
                        _enemySixModeButtonClickControllerArray[i].transform.GetChild(_enemySixModeButtonClickControllerArray[i].transform.childCount - 1).gameObject.SetActive(false);
                    }
                }
            }
        }
    }
    public override void UpdateButtonSpellMode(int index, bool active = true)
    {
        if (active)
        {
            // Loops up to MaxSlotBattleDeck rather than the array length, so the array needs that
            // many entries. Releasing spell mode resets every other slot and hides the X on the
            // casting slot.
            for (int i = 0; i < StaticDatagame.MaxSlotBattleDeck; i++)
            {
                if (index != i)
                {
                    _enemySixModeButtonClickControllerArray[i].ResetActive();  
                }
                else
                {
                    _enemySixModeButtonClickControllerArray[i].HideXSpell();
                }
            }
        }
        else
        {
            // Entering spell mode puts every other slot into spell mode, which also shows
            // SpellArea, and shows the X on the casting slot.
            for (int i = 0; i < StaticDatagame.MaxSlotBattleDeck; i++)
            {
                if (index != i)
                {
                    _enemySixModeButtonClickControllerArray[i].ActiveSpellMode();
                }
                else
                {
                    _enemySixModeButtonClickControllerArray[i].ActiveXSpell();
                }
            }
        }
    }
    public override bool CheckSpellIsActive()
    {
        foreach (var enemyButton in _enemySixModeButtonClickControllerArray)
        {
            if (enemyButton.GetCountdownTime().IsSpellMode == true)
                return true;
        }
        return false;

    }
}
