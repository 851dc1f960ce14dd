/*
 * A summon button variant in which each slot keeps a fixed deck card that reloads after use
 * instead of being replaced. A click spends energy and lets the parent re-check every slot. It
 * then locks this slot and restarts its countdown with ReloadTime. Entering or leaving spell mode
 * also shows or hides the level's SpellArea.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySixModeButtonClickController : EnemyButtonClickController
{
    public GameObject EffectSelect;

    public float ReloadTime = 2f;
    
    public override void Awake()
    {
        Initialization();
    }
    public override void Initialization()
    {
        _countDownTimeController = GetComponentInChildren<CountDownTimeController>();
    }
    /// <summary>
    /// Unlike the base SetUp, this leaves the countdown's Count and IsRunning alone and stores
    /// reloadTime for later restarts. KindOfEnemy is not stored; only IsSpell is derived from it.
    /// </summary>
    public void SetUp(int EnergyToSpawn,Sprite spriteIconBlackWhite, Sprite spriteIconColor, int enemyId, string type, string kindOfEnemy,string _level,bool active = true, float reloadTime = 1)
    {
        EnergyToSpawnText.text = string.Empty + EnergyToSpawn;
        EnemyIcon.sprite = spriteIconBlackWhite;
        EnemyIconColor.sprite = spriteIconColor;
        
        _energytoSpawn = EnergyToSpawn;
        _countDownTimeController.CurrentMana = EnergyToSpawn;
        EnemyIcon.gameObject.SetActive(active);

        IdEnemy = enemyId;
        ReloadTime = reloadTime;
        Type = type.Trim();
        Level.text = _level;
        switch (Type)
        {
            case "Common":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[0];
                break;
            case "Rare":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[1];
                break;
            case "Epic":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[2];
                break;
            case "Legendary":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[3];
                break;
        }
        IsSpell = kindOfEnemy == "Spell";
    }
    public override void TaskOnClick(bool isSellected = true)
    {
        // activeInHierarchy is tested, so a slot under a hidden parent also ignores clicks.
        if (EnemyIcon.gameObject.activeInHierarchy)
        {
            return;
        }
        if(isSellected)
        {
            Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, transform.position);
        }
        
        if (EffectSelect!=null)
        {
            EffectSelect.SetActive(true);
        }

        Singleton<GuiLevelController>.Instance.EnergyBarController.DecreaseEnergy(_energytoSpawn);
        // The parent's energy pass runs before this slot locks itself. With energy just reduced,
        // it may already lock this slot through Reset, and the call below locks it in any case.
        GetComponentInParent<EnemySixModeButtonController>().UpdateEnemyButtonSixMode();
        _ReSetButtonRunning();
    }
    public void _ReSetButtonRunning()
    {
        EnemyIcon.gameObject.SetActive(true);
        // Restores the icon's first child to full scale, so EnemyIcon needs at least one child.
        EnemyIcon.transform.GetChild(0).localScale = Vector3.one;
        _countDownTimeController.SetUp(ReloadTime);
        _countDownTimeController.Reset();
    }
    /// <summary>
    /// Locks the slot without resetting the countdown. It hides the last child object and, through
    /// SetRunning, marks the countdown as both running and in spell mode.
    /// </summary>
    public void Lock()
    {
        EnemyIcon.gameObject.SetActive(true);
        EnemyIcon.transform.GetChild(0).localScale = Vector3.one;
        _countDownTimeController.SetUp(ReloadTime);
        transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);
        SetRunning(true);
    }
    /// <summary>
    /// SetRunning also sets spell mode to the same value, while SetIsRunning changes only the
    /// running flag.
    /// </summary>
    public void SetRunning(bool check)
    {
        _countDownTimeController.IsRunning = check;
        SetSpellMode(check);
    }
    public void SetSpellMode(bool check)
    {
        _countDownTimeController.IsSpellMode = check;
    }
    public void SetIsRunning(bool check)
    {
        _countDownTimeController.IsRunning = check;
    }
    public override void ActiveSpellMode()
    {
        Singleton<GuiLevelController>.Instance.SpellArea.gameObject.SetActive(true);
        _lastActiveSelf = EnemyIcon.gameObject.activeSelf;
        _countDownTimeController.IsSpellMode = true;
        EnemyIcon.gameObject.SetActive(true);
    }
    public override void ResetActive()
    {
        Singleton<GuiLevelController>.Instance.SpellArea.gameObject.SetActive(false);
        _countDownTimeController.IsSpellMode = false;
        EnemyIcon.gameObject.SetActive(true);
    }
}
