/*
 * Backs a clickable menu card that holds an enemy id, level, card counts and rarity. Each click
 * toggles an open state. Opening records the card as GuiMenuController's LastSelectedCard and asks
 * a ViewButton on the same object to show it. Closing clears that selection only if it still
 * points to this card.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyCardInfomation : MonoBehaviour
{
    protected int _enemyId;
    protected Button btn;
    protected bool _isdrop; 
    /// <summary>
    /// These defaults stay in place until SetupData runs.
    /// </summary>
    protected int _enemyLevel = 1;
    protected int _currentCard = 5;
    protected int _targetCard = 10;
    protected string _type = "Common";
    #region Getter Setter
    public int TargetCard
    {
        get => _targetCard;
        set => _targetCard = value;
    }
    public int CurrentCard
    {
        get => _currentCard;
        set => _currentCard = value;
    }
    public int EnemyId
    {
        get => _enemyId;
        set => _enemyId = value;
    }
    public int EnemyLevel
    {
        get => _enemyLevel;
        set => _enemyLevel = value;
    }
    public string Type
    {
        get => _type;
        set => _type = value;
    }
    #endregion
    protected virtual void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }


    public virtual void SetupData(int enemyLevel,int enemyId, int currentCard, int targetCard,string type)
    {
        _enemyLevel = enemyLevel;
        _enemyId = enemyId;
        _currentCard = currentCard;
        _targetCard = targetCard;
        Type = type;
    }
    protected virtual void TaskOnClick()
    {
        // When another card was selected, this only moves the selection. ActionClick then decides
        // between open and close from this card's own _isdrop.
        if (Singleton<GuiMenuController>.Instance.LastSelectedCard != null && Singleton<GuiMenuController>.Instance.LastSelectedCard != this)
        {
            Singleton<GuiMenuController>.Instance.LastSelectedCard = this;
        }
        ActionClick();
    }
    public virtual void ActionClick()
    {
        if (!_isdrop)
        {
            _isdrop = !_isdrop;
            Singleton<GuiMenuController>.Instance.LastSelectedCard = this;
            if (GetComponent<ViewButton>())
                GetComponent<ViewButton>().TaskOnClick(this);
        }
        else
        {
            // Another card may have been selected after this one opened. Clearing only when the
            // selection is still this card keeps that other selection intact.
            if (Singleton<GuiMenuController>.Instance.LastSelectedCard == this)
            {
                Singleton<GuiMenuController>.Instance.LastSelectedCard = null;
            }
            _isdrop = !_isdrop;
        }
    }
}
