/*
 * Selects battle deck ButtonId on click. It saves the choice to user data and PlayerPrefs, then
 * refreshes the parent deck buttons and the card collection.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleSelectButton : MonoBehaviour
{
    public GameObject Lock;
    public int ButtonId;
    private Button btn;
    private void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }
    private void TaskOnClick()
    {
        // Clicking the deck that is already current returns at once, so nothing is saved or
        // redrawn.
        if (Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck == ButtonId)
            return;
        Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck = ButtonId;
        PlayerPrefs.SetInt(StaticDatagame.BattleDeck, ButtonId);
        GetComponentInParent<BattleDeckController>().SetUpButton(ButtonId);
        Singleton<GuiMenuController>.Instance.Card.CardCollectionController.Initialization();
    }
}
