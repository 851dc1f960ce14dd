/*
 * A menu tab that opens the shop. A click marks the Shop tutorial step done, hides the current
 * screen, shows the shop views and stores index 0. When code calls TaskOnClick(true, n), the shop
 * text view also snaps to entry n.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopButton : MonoBehaviour
{
    private Button btn;

    public Sprite Normal;
    public Sprite Selected;

    public Text AmountNotification;

    private Image img;

    private DOTweenAnimation DotAnim;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        btn = GetComponent<Button>();
        img = GetComponent<Image>();
        // A method with optional parameters does not match the parameterless UnityAction. The
        // lambda therefore calls it with the defaults false and 0.
        btn.onClick.AddListener(() => TaskOnClick());
        DotAnim = GetComponent<DOTweenAnimation>();
    }

    public void TaskOnClick(bool isInfoOpenView = false, int indexView = 0)
    {
        if (!StaticDatagame.IsFinishTouch)
            return;

        // This handler stores index 0 itself, so a call while the shop is open does nothing, even
        // with isInfoOpenView set.
        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 0)
            return;

        DotAnim.DORestart();
        TutorialController.Instance.Done(TutorialController.StepProgress.Shop);

        Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.DisableCanvas(Singleton<GuiMenuController>.Instance.CurrentIndex);

        Singleton<GuiMenuController>.Instance.ShopBG.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.Shop.gameObject.SetActive(true);

        Singleton<GuiMenuController>.Instance.CurrentIndex = 0;

        if (isInfoOpenView)
        {
            Singleton<GuiMenuController>.Instance.Shop.ViewTextShop.SnapTo(indexView);
        }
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
