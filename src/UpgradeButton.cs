/*
 * A menu tab that opens the card screen. Init stores the Button through the public Btn property,
 * so other code reads or replaces the same Button that SetInteracable changes. If touch is allowed
 * and index 1 is not current, a click hides the current screen, shows and refreshes the card
 * views, shows the user info bar, stores index 1 and marks the Card tutorial step done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpgradeButton : MonoBehaviour
{
    private Button btn;

    public Sprite Normal;
    public Sprite Selected;

    public Text AmountNotification;

    private Image img;

    private DOTweenAnimation DotAnim;

    public Button Btn
    {
        get
        {
            return btn;
        }

        set
        {
            btn = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        Btn = GetComponent<Button>();
        img = GetComponent<Image>();
        Btn.onClick.AddListener(TaskOnClick);
        DotAnim = GetComponent<DOTweenAnimation>();
    }

    public void TaskOnClick()
    {
        if (!StaticDatagame.IsFinishTouch)
            return;
        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
            return;
        DotAnim.DORestart();
        Singleton<GuiMenuController>.Instance.DisableCanvas(Singleton<GuiMenuController>.Instance.CurrentIndex);

        Singleton<GuiMenuController>.Instance.CardBG.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.Card.gameObject.SetActive(true);
        // The card contents are refreshed on every opening of this tab, after the view has been
        // activated.
        Singleton<GuiMenuController>.Instance.Card.UpdateCard();
        Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);

        Singleton<GuiMenuController>.Instance.CurrentIndex = 1;
        TutorialController.Instance.Done(TutorialController.StepProgress.Card);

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
        Btn.interactable = _interacable;
    }

    public void RestartAnimation(string IdAnimation)
    {
        DOTween.Restart(IdAnimation);
    }
}
