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
        Singleton<Gamemanager>.Instance.StartGame();
        PlayerTowerView.Load(CharacterData.KindOfEnemy.Player);
        EnemyTowerView.Load(CharacterData.KindOfEnemy.Enemy);
        // Battle1's guided play starts the game plan itself (BattleTutorialController.StartTutorial2).
        if (tutorial == null || TutorialController.Instance.Step != TutorialController.StepProgress.Battle1)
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
            // The level's chest: its cards, coins and exp, loaded before the win opens it.
            var chest = WinPanel.GetComponent<RewardChest>();
            var manager = Singleton<Gamemanager>.Instance;
            int level = manager.UserData.CurrentLevel;
            manager.LoadCardRewardData(level, chest.KindOfChests, chest.KindOfChestSpecal, chest.rangeGetSpecalChest);
            manager.LoadCoinAndExpRewardData(level);
            chest.DataChest = manager.InitialData.GetDataChestReward(level);
            WinPanel.gameObject.SetActive(true);
        }
        else
        {
            DefeatPanel.gameObject.SetActive(true);
        }
    }

    /// <summary>Gems that a user level gained in a battle pays.</summary>
    public int GemLevelUp;

    /// <summary>Shows the level-up view once the battle's experience raised the user level: the tower's added health and the gems.</summary>
    public void UpgradeRequitment()
    {
        var manager = Singleton<Gamemanager>.Instance;
        int level = manager.UserData.LevelUserInfomation;
        ViewLevelUpController.gameObject.SetActive(true);
        ViewLevelUpController.SetUpView(manager.DataTowers[level].Health - manager.DataTowers[level - 1].Health, GemLevelUp);
    }

    /// <summary>Leaves the battle for the menu.</summary>
    public void BackMenu(int index)
    {
        LeaveBattle();
        // A tutorial battle goes on to the scene of the saved step (the Menu once the tutorial is done).
        if (tutorial != null) Singleton<Gamemanager>.Instance.CheckTutorial(Loader, "Gameplay", "Menu");
        else Singleton<Gamemanager>.Instance.LoaderSceneByNameEvent("Menu", Loader);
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
