/*
 * The battle scene's GUI hub: the energy bar, the areas where cards are dropped, the card being
 * dragged, the top bar and the gameplay panel, the tutorial overlay, the pause, win, defeat,
 * level-up and user views, and messages. It ends the battle and takes the player back to the menu.
 */
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class GuiLevelController : Singleton<GuiLevelController>
{
    public bl_SceneLoader Loader;

    public EnergybarController EnergyBarController;

    public RectTransform ChooseArea;

    public RectTransform SpellArea;

    public Transform CardToMove;

    public DotweenController Top;

    public DotweenController MainGamePlay;

    public BattleTutorialController tutorial;

    public GameObject CanvasBG;

    public PauseController PausePanel;

    public WinController WinPanel;

    public DefeatController DefeatPanel;

    public LevelUpController ViewLevelUpController;

    public ViewUserInfoController ViewUserController;

    public GameObject Message;

    public Text MessageText;

    public UIGamePlayController PlayerTowerView, EnemyTowerView;

    private bool _isEnded;

    // The hub belongs to its scene: Singleton's Awake would keep the first one and destroy the next scene's.
    protected override void Awake()
    {
    }

    // Starts the battle when its scene loads: the towers, their views and the enemy's game plan.
    private void Start()
    {
        if (tutorial != null) return; // the tutorial runs its own start
        Singleton<Gamemanager>.Instance.StartGame();
        PlayerTowerView.Load(CharacterData.KindOfEnemy.Player);
        EnemyTowerView.Load(CharacterData.KindOfEnemy.Enemy);
        Singleton<Gamemanager>.Instance.StartGamePlan();
    }

    public void ShowMessage(string text)
    {
        MessageText.text = text;
        Message.SetActive(true);
    }

    public void ShowPausePanel()
    {
        PausePanel.gameObject.SetActive(true);
        StaticDatagame.IsPause = true;
        Time.timeScale = 0f;
    }

    public void HidePausePanel()
    {
        PausePanel.gameObject.SetActive(false);
        StaticDatagame.IsPause = false;
        Time.timeScale = 1f;
    }

    /// <summary>Ends the battle: the win view when the player won, the defeat view otherwise.</summary>
    public void EndBattle(bool isWin)
    {
        if (_isEnded) return;
        _isEnded = true;
        StaticDatagame.IsPause = true;
        Timing.KillCoroutines("GP");
        CanvasBG.SetActive(true);
        if (isWin)
        {
            WinPanel.gameObject.SetActive(true);
        }
        else
        {
            DefeatPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>Shows the level-up view when the battle's experience reached the next user level.</summary>
    public void UpgradeRequitment()
    {
        var user = Singleton<Gamemanager>.Instance.UserData;
        if (ViewLevelUpController != null && user.CurrentExp >= user.ExpNeedUpgrade)
        {
            ViewLevelUpController.gameObject.SetActive(true);
        }
    }

    /// <summary>Leaves the battle for the menu.</summary>
    public void BackMenu(int index)
    {
        LeaveBattle();
        Singleton<Gamemanager>.Instance.LoaderSceneByNameEvent("Menu", Loader);
    }

    /// <summary>Leaves the battle for the menu's upgrade tab.</summary>
    public void BackMenu2(int index)
    {
        LeaveBattle();
        Singleton<Gamemanager>.Instance.LoaderSceneByNameEvent("Menu", Loader, true);
    }

    private void LeaveBattle()
    {
        Timing.KillCoroutines();
        Singleton<Gamemanager>.Instance.Clear();
        StaticDatagame.IsPause = false;
        Time.timeScale = 1f;
    }
}
