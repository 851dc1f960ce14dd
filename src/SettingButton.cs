/*
 * A menu tab that opens the settings screen. Start calls Init to cache components and wire the
 * click handler. If touch is allowed and index 4 is not current, a click shows the Facebook logout
 * control only when FB reports a login, and starts loading profiles from FBManager if none are
 * held yet. It then hides the current screen, shows the settings views and stores index 4.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

public class SettingButton : MonoBehaviour
{
    private Button btn;

    public Sprite Normal;
    public Sprite Selected;

    private Image img;

    private DOTweenAnimation DotAnim;
    public SettingController settingController;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        btn = GetComponent<Button>();
        img = GetComponent<Image>();
        btn.onClick.AddListener(TaskOnClick);
        DotAnim = GetComponent<DOTweenAnimation>();
    }

    public void TaskOnClick()
    {
        if (!StaticDatagame.IsFinishTouch)
            return;

        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 4)
            return;

        // The user info bar is reactivated only when leaving index 1.
        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
        {
            Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
        }

        DotAnim.DORestart();
        if (!FB.IsLoggedIn)
        {
            settingController.LogoutFacebook.SetActive(false);
        }
        else
        {
            settingController.LogoutFacebook.SetActive(true);
            // Profiles are requested only while still null, so reopening settings after a load
            // does not fetch them again.
            if (FeatureFB.FBManager.Instance.profiles == null)
                FeatureFB.FBManager.Instance._Load();
        }
        Singleton<GuiMenuController>.Instance.DisableCanvas(Singleton<GuiMenuController>.Instance.CurrentIndex);
        Singleton<GuiMenuController>.Instance.SettingBG.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.Setting.gameObject.SetActive(true);


        Singleton<GuiMenuController>.Instance.CurrentIndex = 4;
    }

    public void SetSelected()
    {
        img.sprite = Selected;
    }

    public void SetNormal()
    {
        img.sprite = Normal;
    }

    public void ResetScale(float scale)
    {
        transform.localScale = new Vector3(scale, scale, 0);
    }

    public void SetInteracable(bool _interacable)
    {
        btn.interactable = _interacable;
    }

    public void RestartAnimation(string IdAnimation)
    {
        DOTween.Restart(IdAnimation);
    }
}
