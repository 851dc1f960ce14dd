/*
 * Starts a battle from the preparation screen. The click disables the preparation close button and
 * every card button in the battle decks, plays the child's tween, marks the Map2 tutorial step
 * done and asks the loader to load NextSceneName. PlayAudio plays the punch clip at this button's
 * own volume and then restores the previous SFX volume.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using MEC;
using DG.Tweening;

public class FightButton : MonoBehaviour
{
    private Button btn;

    public bl_SceneLoader loader;

    public string NextSceneName = "Gameplay";

    public AudioClip clipPunchButtonBattle;

    [Range(0.0f, 1.0f)]
    public float volume;

    private RectTransform _rectTransform;

    // Use this for initialization
    void Start()
    {
        // The tween object is taken from the first child, so the button needs at least one child
        // with a RectTransform.
        _rectTransform = gameObject.transform.GetChild(0).GetComponent<RectTransform>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        // Removing its own listeners first means the handler runs at most once, so repeated taps
        // cannot start a second scene load.
        btn.onClick.RemoveAllListeners();
        Singleton<GuiMenuController>.Instance.PreparationPlaySceneController.XButton.interactable = false; 
        foreach (var item in Singleton<GuiMenuController>.Instance.PreparationPlaySceneController._battleDeckControllerArray)
        {
            foreach (var item2 in item.CardControllerArray)
            {
                foreach (var item3 in item2._cardButtonControllerArray)
                {
                    item3.GetComponent<ViewButton>().enabled = false;
                    item3.GetComponent<EnemyCardInfomation>().enabled = false;
                    item3.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                }
            }
        }

        _rectTransform.GetComponent<DOTweenAnimation>().DOPlay();

        TutorialController.Instance.Done(TutorialController.StepProgress.Map2);
        loader.LoadLevel(NextSceneName);
    }

    public void PlayAudio()
    {
        if (clipPunchButtonBattle != null)
        {
            // The shared SFX volume is overwritten rather than passed to PlaySound, so it is saved
            // here and restored by a MEC call delayed by the clip's length.
            float previousVolume = Singleton<SoundManager>.Instance.SfxVolume;
            Singleton<SoundManager>.Instance.SfxVolume = volume;
            Singleton<SoundManager>.Instance.PlaySound(clipPunchButtonBattle, transform.position, false);
            Timing.CallDelayed(clipPunchButtonBattle.length, delegate
            {
                Singleton<SoundManager>.Instance.SfxVolume = previousVolume;
            });
        }
    }
}
