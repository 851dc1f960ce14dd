/*
 * A click opens the settings screen in GuiMenuController. It uses the same views and index 4 as
 * SettingButton, but without that class's tween or Facebook checks.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestButton : MonoBehaviour
{
    private Button btn;

    private Animator _animator;

    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
        _animator = GetComponent<Animator>();
    }

    void TaskOnClick()
    {
        if (!StaticDatagame.IsFinishTouch)
            return;

        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 4)
            return;

        // The user info bar is turned back on only when leaving index 1. Coming from any other
        // index, its state is left as it is.
        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
        {
            Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
        }
        

        Singleton<GuiMenuController>.Instance.DisableCanvas(Singleton<GuiMenuController>.Instance.CurrentIndex);
        Singleton<GuiMenuController>.Instance.SettingBG.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.Setting.gameObject.SetActive(true);


        Singleton<GuiMenuController>.Instance.CurrentIndex = 4;
    }
}
