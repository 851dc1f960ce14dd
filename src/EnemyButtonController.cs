/*
 * Manages the row of summon buttons that deals cards from the current battle deck. The last child
 * button serves as a locked preview of the next card. After a click, the preview's full state is
 * copied into the clicked slot, and playable slots the energy bar cannot pay for are locked. A new
 * card is then dealt into the preview. _dealtCount walks the deck in a cycle, so cards come out in
 * deck order and repeat every CurrentSlotBattleDeck deals.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyButtonController : MonoBehaviour
{
    private EnemyButtonClickController[] _enemyButtonClickControllerArray;
    private readonly string _enemyimagePath = "EnemyDataImage/";
    private readonly string _enemy = "enemy";
    private readonly string _blackwhite = "blackwhite";
    private readonly string _color = "color";
    void Start()
    {
        _enemyButtonClickControllerArray = GetComponentsInChildren<EnemyButtonClickController>();
        Initialization();
    }
    public void UpdateEnemyButton(int index)
    {
        // Count is the index of the preview button, so the loop checks only the playable slots
        // before it.
        int Count = _enemyButtonClickControllerArray.Length-1;
        UpdateButtonAfterClick(index);
        for (int i = 0; i < Count; i++)
        {
            if (Singleton<GuiLevelController>.Instance.EnergyBarController.EnergyValue < _enemyButtonClickControllerArray[i].EnergytoSpawn)
            {
                _enemyButtonClickControllerArray[i].Reset();  
            }
        }
        // The preview is refilled last, with the next deck card, and shown locked.
        UpdateButton(Count,true);
    }
    public void UpdateButtonAfterClick(int i)
    {
        var lastIndex = _enemyButtonClickControllerArray.Length - 1;
        _enemyButtonClickControllerArray[i].SetUp( _enemyButtonClickControllerArray[lastIndex].EnergytoSpawn, _enemyButtonClickControllerArray[lastIndex].EnemyIcon.sprite,_enemyButtonClickControllerArray[lastIndex].EnemyIconColor.sprite, _enemyButtonClickControllerArray[lastIndex].IdEnemy,_enemyButtonClickControllerArray[lastIndex].Type, _enemyButtonClickControllerArray[lastIndex].KindOfEnemy, _enemyButtonClickControllerArray[lastIndex].Level.text, _enemyButtonClickControllerArray[lastIndex].EnemyIcon.gameObject.activeSelf, _enemyButtonClickControllerArray[lastIndex].GetCount(), _enemyButtonClickControllerArray[lastIndex].GetIsRunning());
    }
    /// <summary>
    /// Counts cards dealt so far and is taken modulo the deck slot count. For example, with 4 slots
    /// the fifth deal (count 4) reads deck index 0 again.
    /// </summary>
    int _dealtCount;
    public void UpdateButton(int i, bool active = true)
    {
        // The card id indexes Enemydata directly, but its icon is IconEnemy[id - 1], so ids are
        // expected to start at 1. Both icon arguments get the same colored sprite.
        int id = Singleton<Gamemanager>.Instance.UserData.BattleDeck[Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck][_dealtCount % StaticDatagame.CurrentSlotBattleDeck];
        _dealtCount++;
        _enemyButtonClickControllerArray[i].SetUp((int)Singleton<Gamemanager>.Instance.Enemydata[id].Mana, Singleton<Gamemanager>.Instance.IconEnemy[id-1],Singleton<Gamemanager>.Instance.IconEnemy[id-1], id, Singleton<Gamemanager>.Instance.Enemydata[id].Type, Singleton<Gamemanager>.Instance.Enemydata[id].KindOfEnemy, "LEVEL " + PlayerPrefs.GetInt(StaticDatagame.EnemyLevel + Singleton<Gamemanager>.Instance.Enemydata[id].Id), active);
    }

    private void Initialization()
    {
        // Slots 0 to 3 are filled unlocked and slot 4 becomes the locked preview, so this layout
        // expects five child buttons.
        for (int i = 0; i < 4; i++)
        {
            UpdateButton(i,false);
        }
        UpdateButton(4,true);
    }
    public virtual void UpdateButtonSpellMode(int index, bool active = true)
    {
        if (active)
        {
            // Only the first four slots are touched, so the preview at index 4 never changes spell
            // mode.
            for (int i = 0; i < 4; i++)
            {
                if (index != i)
                {
                    _enemyButtonClickControllerArray[i].ResetActive();   
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                if (index != i)
                {
                    _enemyButtonClickControllerArray[i].ActiveSpellMode();
                }
            }
        }
    }
    /// <summary>
    /// Returns true as soon as any slot's countdown is in spell mode, the preview included.
    /// </summary>
    public virtual bool CheckSpellIsActive()
    {
        foreach (var enemyButton in _enemyButtonClickControllerArray)
        {
            if (enemyButton.GetCountdownTime().IsSpellMode == true)
                return true;
        }
        return false;
    }
}
