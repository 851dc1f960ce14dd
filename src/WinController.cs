/*
 * Runs the win screen. Enabling it clears the defeat flag, replaces the current sound with the win
 * clip and logs a Firebase Analytics level event. GetChestReward arms a tap on the win image that
 * plays a DOTween animation, and CompleteOpenChest reveals the next-menu button. That button saves
 * locally and to the cloud, marks a tutorial battle step done and returns to the menu.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class WinController : MonoBehaviour
{
    public AudioClip clipWin;
    public GameObject ImageWin;
    public List<string> NameEvent;
    public int RangeLevelTracking;
    // Key name for parameter.
    private const string PARAMETER_KEY = "level_";

    private void OnEnable()
    {
        Singleton<Gamemanager>.Instance.IsDefeat = false;
        Singleton<SoundManager>.Instance.StopSound();
        // In the tutorial battle, the first event name is logged with parameter level_0. Otherwise
        // levels are grouped into buckets of RangeLevelTracking, so with a range of 10, level 23
        // logs NameEvent[2] with level_23 set to 1.
        if (SceneManager.GetActiveScene().name == "GameplayTutorial" && TutorialController.Instance.Step == TutorialController.StepProgress.Battle)
        {
            var parametersMid = new[]
            {
                new Parameter(PARAMETER_KEY + 0, 1),
            };
            FirebaseAnalytics.LogEvent(NameEvent[0], parametersMid);
        }
        else
        {
            var parametersMid = new[]
            {
                new Parameter(PARAMETER_KEY + Singleton<Gamemanager>.Instance.UserData.CurrentLevel, 1),
            };
            FirebaseAnalytics.LogEvent(NameEvent[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / RangeLevelTracking], parametersMid);
        }
        if (clipWin != null)
        {
            Singleton<SoundManager>.Instance.PlaySound(clipWin, transform.position, false);
        }
    }

    private void Start()
    {
        // At Start, ImageWin is replaced by the first grandchild, overriding any value set in the
        // inspector.
        ImageWin = transform.GetChild(0).GetChild(0).gameObject;
    }

    public void CompleteOpenChest()
    {
        var nextMenuButton = GetComponent<RewardChest>().BtnNextMenu;
        nextMenuButton.onClick.AddListener(() =>
        {
            TaskOnClick();
        });
        nextMenuButton.gameObject.SetActive(true);
    }

    private void TaskOnClick()
    {
        Singleton<Gamemanager>.Instance.InitDataBundleToSave();
        GPG_CloudSaveSystem.Instance.SaveToCloud();
        var step = TutorialController.Instance.Step;
        // Only tutorial steps from Battle through Battle3 are marked done.
        if (step >= TutorialController.StepProgress.Battle && step <= TutorialController.StepProgress.Battle3) TutorialController.Instance.Done(step);
        Singleton<GuiLevelController>.Instance.BackMenu(1);
    }

    public void GetChestReward(string IdStartAnimationDG)
    {
        // A Button is added to ImageWin if it has none. Either way, the listeners are reset to one
        // handler that plays the animation and then removes itself, so each call arms a single
        // tap.
        if (!ImageWin.GetComponent<Button>())
        {
            ImageWin.AddComponent<Button>().onClick.AddListener(() =>
            {
                GetComponent<DotweenController>().PlayAnimation(IdStartAnimationDG);
                ImageWin.GetComponent<Button>().onClick.RemoveAllListeners();
            });
        }
        else
        {
            ImageWin.GetComponent<Button>().onClick.RemoveAllListeners();

            ImageWin.GetComponent<Button>().onClick.AddListener(() =>
            {
                GetComponent<DotweenController>().PlayAnimation(IdStartAnimationDG);
                ImageWin.GetComponent<Button>().onClick.RemoveAllListeners();
            });
        }
    }
}
