/*
 * A menu tab that switches GuiMenuController to the level map. Start calls Init to cache the
 * Button, Image and DOTweenAnimation and wire the click handler. A click hides the screen named by
 * CurrentIndex, shows the Level and region views and the level list for
 * StaticDatagame.CurrentRegionIndex, then stores index 3. The other public methods let callers
 * swap sprites, scale, interactability or restart tweens by id.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MapButton : MonoBehaviour
{
    private Button btn;

    public Sprite Normal;
    public Sprite Selected;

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
        btn.onClick.AddListener(TaskOnClick);
        DotAnim = GetComponent<DOTweenAnimation>();
    }

    public void TaskOnClick()
    {
        if (!StaticDatagame.IsFinishTouch)
            return;
        if (Singleton<GuiMenuController>.Instance.CurrentIndex == 3)
            return;
        DotAnim.DORestart();
        Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.DisableCanvas(Singleton<GuiMenuController>.Instance.CurrentIndex);

        Singleton<GuiMenuController>.Instance.Level.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.RegionControllers.gameObject.SetActive(true);
        // LevelControllers is indexed by the saved region, so CurrentRegionIndex must lie within
        // that array.
        Singleton<GuiMenuController>.Instance.RegionControllers.LevelControllers[StaticDatagame.CurrentRegionIndex].gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.CurrentIndex = 3;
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
