/*
 * Uses the same click toggle as its base for locked cards, but opening hands the card to a
 * ViewCardLock component instead of ViewButton. SetupData stores the same fields as the base
 * version.
 */
using UnityEngine;

public class EnemyCardLockInfomation : EnemyCardInfomation
{
    protected override void Start()
    {
        base.Start();
    }
    public override void SetupData(int enemyLevel, int enemyId, int currentCard, int targetCard, string type)
    {
        _enemyLevel = enemyLevel;
        _enemyId = enemyId;
        _currentCard = currentCard;
        _targetCard = targetCard;
        Type = type;
    }
    protected override void TaskOnClick()
    {
        if (Singleton<GuiMenuController>.Instance.LastSelectedCard != null && Singleton<GuiMenuController>.Instance.LastSelectedCard != this)
        {
            Singleton<GuiMenuController>.Instance.LastSelectedCard = this;
        }
        ActionClick();
    }
    public override void ActionClick()
    {
        if (!_isdrop)
        {
            _isdrop = !_isdrop;
            Singleton<GuiMenuController>.Instance.LastSelectedCard = this;
            // Without a ViewCardLock on this object, the card still opens and becomes selected,
            // but nothing is shown.
            if (GetComponent<ViewCardLock>())
                GetComponent<ViewCardLock>().TaskOnClick(this);
        }
        else
        {
            if (Singleton<GuiMenuController>.Instance.LastSelectedCard == this)
            {
                Singleton<GuiMenuController>.Instance.LastSelectedCard = null;
            }
            _isdrop = !_isdrop;
        }
    }
}
