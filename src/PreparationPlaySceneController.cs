/*
 * The screen before a battle, opened from a map level: the player's battle decks and the level's
 * enemies, each a BattleDeckController (_battleDeckControllerArray[0] the player's,
 * [1] the enemies'). XButton goes back to the map.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreparationPlaySceneController : MonoBehaviour
{
    public Button XButton;
    public BattleDeckController[] _battleDeckControllerArray;

    /// <summary>
    /// Shows the player's decks and the enemies of the level that Gamemanager loaded.
    /// </summary>
    public void Setup()
    {
        XButton.interactable = true;
        _battleDeckControllerArray[0].SetUpCard();
        _battleDeckControllerArray[1].SetUpEnemyFormGamePlan(Singleton<Gamemanager>.Instance.Gameplan);
    }

    /// <summary>
    /// XButton's click: undoes what MapLevel did to open this screen.
    /// </summary>
    public void BackToMap()
    {
        gameObject.SetActive(false);
        Singleton<GuiMenuController>.Instance.PrepareBG.SetActive(false);
        Singleton<GuiMenuController>.Instance.Level.SetActive(true);
        Singleton<GuiMenuController>.Instance.ButtonControllerArea.SetActive(true);
        Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
    }
}
