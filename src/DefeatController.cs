/*
 * Runs the defeat screen. Enabling it flags the defeat on Gamemanager, stops the current sound,
 * logs a Firebase Analytics event for the player's level band and plays the defeat clip. Its
 * actions either restart the level, in normal or tutorial form, after halting every coroutine
 * runner and clearing the game, or hand control to GuiLevelController's menu methods.
 */
using MEC;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Firebase.Analytics;

public class DefeatController : MonoBehaviour
{
    public Button btnRePlay;
    public Button btnUpgrade;
    public Button btnBack;
    public AudioClip ClipDefeat;
    public List<string> NameEvent;
    /// <summary>
    /// Number of levels per analytics band; the level is divided by it to pick the NameEvent entry,
    /// so it must not be zero.
    /// </summary>
    public int RangeLevelTracking;

    private const string PARAMETER_KEY = "level_";

    private void Start()
    {
        btnBack.onClick.AddListener(() => { Back(); });
        btnUpgrade.onClick.AddListener(() => { Upgrade(); });
    }

    private void OnEnable()
    {
        Gamemanager.Instance.IsDefeat = true;
        SoundManager.Instance.StopSound();

        // With RangeLevelTracking 10 and CurrentLevel 23, the event is NameEvent[2] with parameter
        // "level_23" = 0, and level 1 maps to index 0. NameEvent needs an entry for every band a
        // player can reach.
        Parameter parameter = new Parameter(PARAMETER_KEY + Gamemanager.Instance.UserData.CurrentLevel, 0L);
        FirebaseAnalytics.LogEvent(NameEvent[(Gamemanager.Instance.UserData.CurrentLevel - 1) / RangeLevelTracking],
            parameter);

        if (ClipDefeat != null)
            SoundManager.Instance.PlaySound(ClipDefeat, transform.position);
    }

    public void Replay()
    {
        // All three coroutine runners are stopped before clearing, so no running coroutine touches
        // the map after it is cleared.
        Gamemanager.Instance.StopAllCoroutines();
        CoroutineHelper.Instance.StopAllCoroutines();
        Timing.KillCoroutines();

        Gamemanager.Instance.FrozenAllMap();
        Gamemanager.Instance.Clear();
        Gamemanager.Instance.LoadDataLevel(StaticDatagame.LevelId);
        Gamemanager.Instance.LoadCardRewardLevel();

        // Pause and time scale are reset after the scene load call, and ScaleTime is taken from
        // the first Gameplan entry.
        Gamemanager.Instance.LoadSceneByName("Gameplay");
        StaticDatagame.IsPause = false;
        Time.timeScale = 1f;
        StaticDatagame.ScaleTime = Gamemanager.Instance.Gameplan[0].TimeScale;
    }

    public void ReplayTutorial()
    {
        Gamemanager.Instance.StopAllCoroutines();
        CoroutineHelper.Instance.StopAllCoroutines();
        Timing.KillCoroutines();
        Gamemanager.Instance.FrozenAllMap();
        Gamemanager.Instance.Clear();
        Gamemanager.Instance.LoadCardRewardLevel();
        // The level to reload depends on the tutorial step: Battle and Battle1 load intro data 1, Battle2
        // loads level 1, Battle3 loads level 2, and any other step loads the current LevelId.
        if (TutorialController.Instance.Step <= TutorialController.StepProgress.Battle1)
            Gamemanager.Instance.LoadDataLevelIntro(1);
        else if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
            Gamemanager.Instance.LoadDataLevel(1);
        else if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle3)
            Gamemanager.Instance.LoadDataLevel(2);
        else
            Gamemanager.Instance.LoadDataLevel(StaticDatagame.LevelId);
        Gamemanager.Instance.LoadSceneByName("GameplayTutorial");
        StaticDatagame.IsPause = false;
        Time.timeScale = 1f;
        StaticDatagame.ScaleTime = Gamemanager.Instance.Gameplan[0].TimeScale;
    }

    public void Upgrade()
    {
        GuiLevelController.Instance.BackMenu2(1);
    }

    public void Back()
    {
        GuiLevelController.Instance.BackMenu(2);
    }
}
