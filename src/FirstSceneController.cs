/*
 * On Awake, creates the GUI controller once and sets the shared flag, so later loads skip creating
 * it.
 */
using UnityEngine;

public class FirstSceneController : MonoBehaviour
{

    public GameObject GuiController;

    private void Awake()
    {
        if (!StaticDatagame.IsCreatGuiController)
        {
            Instantiate(GuiController);
            StaticDatagame.IsCreatGuiController = true;
        }
    }
}
