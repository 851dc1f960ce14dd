/*
 * Switches a pause panel between its pause view and a quit confirmation by toggling Container's
 * children and the title images. On confirmation it stops all coroutines, clears the game,
 * restores time and the map indexes, and loads the Menu.
 */
using MEC;
using UnityEngine;
using UnityEngine.UI;

public class PauseController : MonoBehaviour
{
    public GameObject Container;
    /// <summary>
    /// Child count of Container, cached again on each enable.
    /// </summary>
    private int count;
    public Image ImgPause;
    public Image ImgQuit;
    public Text Title_Quit;

    public void Continute()
    {
        GuiLevelController.Instance.HidePausePanel();
    }

    private void OnEnable()
    {
        count = Container.transform.childCount;
        ShowPausePanelSpecial(true);
    }

    public void Quit()
    {
        ShowPausePanelSpecial(false);
    }

    /// <summary>
    /// The last two children of Container belong to the quit view and all others to the pause view.
    /// With 5 children, true shows children 0-2 and hides 3 and 4, while false does the reverse.
    /// Container needs at least two children.
    /// </summary>
    public void ShowPausePanelSpecial(bool status)
    {
        for (var i = 0; i < count - 2; i++)
            Container.transform.GetChild(i).gameObject.SetActive(status);

        for (var i = count - 1; i >= count - 2; i--)
            Container.transform.GetChild(i).gameObject.SetActive(!status);

        if (status)
        {
            ImgPause.gameObject.SetActive(true);
            Title_Quit.gameObject.SetActive(false);
            if (ImgQuit.gameObject.activeSelf)
                ImgQuit.gameObject.SetActive(false);
        }
        else
        {
            ImgPause.gameObject.SetActive(false);
            Title_Quit.gameObject.SetActive(true);
            ImgQuit.gameObject.SetActive(true);
        }
    }

    public void QuitOK()
    {
        Gamemanager.Instance.StopAllCoroutines();
        CoroutineHelper.Instance.StopAllCoroutines();
        // Coroutines tagged "FT" are killed first, then all remaining MEC coroutines.
        Timing.KillCoroutines("FT");
        Timing.KillCoroutines();
        Gamemanager.Instance.FrozenAllMap();
        Gamemanager.Instance.Clear();
        // Map indexes are the level divided by ten with integer division; level 27 gives map 2.
        StaticDatagame.CurrentMapIndex = Gamemanager.Instance.UserData.CurrentLevel / 10;
        StaticDatagame.MaxMapIndex = Gamemanager.Instance.UserData.MaxLevelMap / 10;
        Time.timeScale = 1;
        StaticDatagame.IsPause = false;
        GuiLevelController.Instance.Loader.LoadLevel("Menu");
    }

    public void QuitCancel()
    {
        ShowPausePanelSpecial(true);
    }
}
