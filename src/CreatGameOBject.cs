/*
 * On Awake, creates the game manager and the GUI menu controller, placing the menu at (0, 40,
 * -10), unless the shared flag says the GUI already exists. This class reads the flag but never
 * sets it.
 */
using UnityEngine;

public class CreatGameOBject : MonoBehaviour
{
    public GameObject Gamemanager;
    public GameObject GuiMenuController;

    private void Awake()
    {
        if (!StaticDatagame.IsCreatGuiController)
        {
            Instantiate(Gamemanager);
            Instantiate(GuiMenuController, new Vector3(0,40,-10), Quaternion.identity);
        }
    }
}
