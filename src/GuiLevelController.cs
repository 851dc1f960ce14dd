/*
 * The battle scene's GUI hub: the energy bar, the spell area, the tutorial overlay, the level-up
 * view and messages; it ends the battle and takes the player back to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiLevelController : Singleton<GuiLevelController>
{
    public bl_SceneLoader Loader;

    public EnergybarController EnergyBarController;

    public RectTransform SpellArea;

    public BattleTutorialController tutorial;

    public LevelUpController ViewLevelUpController;

    public GameObject ViewWin;

    public GameObject ViewDefeat;

    public GameObject Message;

    public Text MessageText;

    public void ShowMessage(string text)
    {
        MessageText.text = text;
        Message.SetActive(true);
    }

    /// <summary>Ends the battle: the win view when the player won, the defeat view otherwise.</summary>
    public void EndBattle(bool isWin)
    {
        StaticDatagame.IsPause = true;
        Singleton<Gamemanager>.Instance.IsDefeat = !isWin;
        (isWin ? ViewWin : ViewDefeat).SetActive(true);
    }

    /// <summary>Shows the level-up view when the battle's experience raised the player's level.</summary>
    public void UpgradeRequitment()
    {
        if (ViewLevelUpController != null && Singleton<Gamemanager>.Instance.UserData.CurrentExp >= Singleton<Gamemanager>.Instance.UserData.ExpNeedUpgrade)
        {
            ViewLevelUpController.gameObject.SetActive(true);
        }
    }

    public void BackMenu(int index)
    {
        StaticDatagame.IsPause = false;
        Singleton<Gamemanager>.Instance.LoaderSceneByNameEvent("Menu", Loader, true);
    }

    public void BackMenu2(int index)
    {
        StaticDatagame.IsPause = false;
        Singleton<Gamemanager>.Instance.LoaderSceneByNameEvent("Menu", Loader);
    }
}
