/*
 * Drives one summon button in a battle. It shows an enemy's mana cost, icons, rarity border and
 * level, and spends energy when clicked. The button reacts only while EnemyIcon is hidden, so
 * showing that icon locks the slot. A click reports IdButton to the parent EnemyButtonController,
 * which refills this slot and checks the others. Spell toggles spell mode by asking the parent to
 * lock or release the other slots. Timer state lives in a child CountDownTimeController found
 * during Awake, so SetUp and the countdown accessors need Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyButtonClickController : MonoBehaviour
{
    public Text EnergyToSpawnText;
    public Image EnemyIcon;
    public Image Boder;
    public Image XSpell;
    public int IdEnemy;
    public int IdButton;

    public AudioClip _audio;

    public Image EnemyIconColor;
    public Text Level;

    protected Button btn;
    protected int _energytoSpawn;
    protected CountDownTimeController _countDownTimeController;
    protected bool _lastActiveSelf;
    private bool _isTouched;
    public string Type;
    private string _kindOfEnemy;
    [HideInInspector]
    public bool IsSpell;
    public float _volume = 0.5f;
    #region Getter Setter
    public bool IsTouched
    {
        get => _isTouched;
        set => _isTouched = value;
    }
    public string KindOfEnemy
    {
        get => _kindOfEnemy;
        set => _kindOfEnemy = value;
    }

    public int EnergytoSpawn
    {
        get => _energytoSpawn;
        set => _energytoSpawn = value;
    }
    #endregion
    public CountDownTimeController GetCountdownTime()
    {
        return _countDownTimeController;
    }
    public virtual void Awake()
    {
        Initialization();
    }
    public virtual void Initialization()
    {
        _countDownTimeController = GetComponentInChildren<CountDownTimeController>();
    }
    public void SetuDataButton()
    {
        // The cost comes from Enemydata keyed by IdEnemy and is cast to int. The stored cost and
        // the label both show that cast value.
        _energytoSpawn = (int)Singleton<Gamemanager>.Instance.Enemydata[IdEnemy].Mana;
        EnergyToSpawnText.text = string.Empty + _energytoSpawn;
    }
    /// <summary>
    /// Copies a complete slot state in, countdown included, so the parent can move one slot's card
    /// into another. An isActive of true shows EnemyIcon, which makes TaskOnClick ignore clicks.
    /// CountDownTime is zeroed, while Count and IsRunning come from the caller.
    /// </summary>
    public void SetUp(int EnergyToSpawn,Sprite spriteIconBlackWhite, Sprite spriteIconColor, int enemyId, string type, string kindOfEnemy,string _level, bool isActive = true, float count = 0,bool isRunning = false)
    {
        _isTouched = false;
        EnergyToSpawnText.text = string.Empty + EnergyToSpawn;
        EnemyIcon.sprite = spriteIconBlackWhite;
        EnemyIconColor.sprite = spriteIconColor;
        EnemyIcon.gameObject.SetActive(isActive);
        _energytoSpawn = EnergyToSpawn;
        _countDownTimeController.CurrentMana = EnergyToSpawn;
        _countDownTimeController.CountDownTime = 0;
        _countDownTimeController.Count = count;
        _countDownTimeController.IsRunning = isRunning;
        IdEnemy = enemyId;
        // Level and type are trimmed before they are stored. The switch below still tests the raw
        // type, so a padded value matches no case and Boder keeps its previous sprite.
        Level.text = _level.Trim();
        Type = type.Trim();
        switch (type)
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
        _kindOfEnemy = kindOfEnemy;
        // Only the exact kind "Spell" sets IsSpell; any other value clears it.
        IsSpell = kindOfEnemy == "Spell";
    }
    /// <summary>
    /// Sets only the visuals, unlike SetUp. It trims the type before matching and leaves the cost,
    /// id and countdown untouched.
    /// </summary>
    public virtual void Intial(Sprite spriteIconBlackWhite, Sprite spriteIconColor, string type,string level_enemy)
    {
        EnemyIcon.sprite = spriteIconBlackWhite;
        EnemyIconColor.sprite = spriteIconColor;
        switch (type.Trim())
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
        Level.text = level_enemy.Trim();
    }
    /// <summary>
    /// A showing EnemyIcon means the slot is locked, so the click is dropped. Otherwise energy is
    /// spent before the parent refills the slots, so the parent's energy checks see the reduced
    /// value. Passing isSellected false skips only the sound.
    /// </summary>
    public virtual void TaskOnClick(bool isSellected = true)
    {
        if(EnemyIcon.gameObject.activeSelf)
        {
            return;
        }
        if(isSellected)
        {
            Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, transform.position);
        }
        Singleton<GuiLevelController>.Instance.EnergyBarController.DecreaseEnergy(_energytoSpawn);
        GetComponentInParent<EnemyButtonController>().UpdateEnemyButton(IdButton);
    }
    /// <summary>
    /// The first touch passes false to the parent, which puts each other slot among the first four
    /// into spell mode. The next touch passes true and releases them. _isTouched flips after the
    /// call, and SetUp resets it to false.
    /// </summary>
    public virtual void Spell()
    {
        if(!_isTouched)
        {
            GetComponentInParent<EnemyButtonController>().UpdateButtonSpellMode(IdButton, false);
        }
        else
        {
            GetComponentInParent<EnemyButtonController>().UpdateButtonSpellMode(IdButton, true);
        }
        _isTouched = !_isTouched;
    }
    public void Reset()
    {
        EnemyIcon.gameObject.SetActive(true);
    }
    /// <summary>
    /// Saves whether the icon was showing in _lastActiveSelf. It then locks the slot by showing
    /// EnemyIcon and flags the countdown as being in spell mode.
    /// </summary>
    public virtual void ActiveSpellMode()
    {
        _lastActiveSelf = EnemyIcon.gameObject.activeSelf;
        _countDownTimeController.IsSpellMode = true;
        EnemyIcon.gameObject.SetActive(true);
    }
    public void PlaySound()
    {
        Singleton<Gamemanager>.Instance.PlayAudio(_audio, _volume, transform.position);
    }
    public float GetCount()
    {
        return _countDownTimeController.Count;
    }
    public bool GetIsRunning()
    {
        return _countDownTimeController.IsRunning;
    }
    /// <summary>
    /// Unlike Reset, this also resets the countdown.
    /// </summary>
    public void ReSetButtonRunning()
    {
        EnemyIcon.gameObject.SetActive(true);
        _countDownTimeController.Reset();
    }
    /// <summary>
    /// Leaves spell mode but keeps the slot locked by showing EnemyIcon. _lastActiveSelf is not
    /// read here.
    /// </summary>
    public virtual void ResetActive()
    {
        _countDownTimeController.IsSpellMode = false;
        EnemyIcon.gameObject.SetActive(true);
    }
    public virtual void ActiveXSpell()
    {
        XSpell.gameObject.SetActive(true);
    }
    public virtual void HideXSpell()
    {
        XSpell.gameObject.SetActive(false);
    }
}
