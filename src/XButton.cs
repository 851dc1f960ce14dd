/*
 * Closes the card detail view and restores the menu for the screen given by CurrentIndex. It then
 * moves _transform back to where it was at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class XButton : MonoBehaviour
{
    Button btn;
    public RectTransform _transform;
    private Vector3 DefaultPosition;
    private void Start()
    {
        // Captured once at Start; ResetPosition returns the panel here after any moves made while
        // the view was open.
        DefaultPosition = _transform.localPosition;
    }
    public void TaskOnClick()
    {
        Singleton<GuiMenuController>.Instance.ViewCardController.gameObject.SetActive(false);
        // Re-enables the profile panel's Button, if it has one.
        if (Singleton<GuiMenuController>.Instance.ViewUserController.GetComponent<Button>()){
            Singleton<GuiMenuController>.Instance.ViewUserController.GetComponent<Button>().interactable = true;
        }
        // Only indexes 1 and 3 change the menu. For any other index, only the card view closes and
        // the position resets.
        switch (Singleton<GuiMenuController>.Instance.CurrentIndex)
        {
            case 1:
                Singleton<GuiMenuController>.Instance.InteracableAll(true);
                Singleton<GuiMenuController>.Instance.Card.UpdateCard();
                // On the card screen, full controls return only once the tutorial is done or
                // skipped. During the tutorial the button area stays hidden and
                // InteracableAll(false) undoes the call above. The user info panel is shown either
                // way.
                if (TutorialController.Instance.StateTutorial == EStateTutorials.DONE || Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial)
                {
                    Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(true);
                    Singleton<GuiMenuController>.Instance.InfomationUserController.ActiveButtonCoinGem();
                }
                else
                {
                    Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(false);
                    Singleton<GuiMenuController>.Instance.InteracableAll(false);
                }
                Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
                break;
            case 3:
                
                // On the preparation screen, the play scene and its background come back, and the
                // button area and user info panel are hidden. Setup runs only after the scene
                // object is active again.
                Singleton<GuiMenuController>.Instance.PreparationPlaySceneController.gameObject.SetActive(true);
                Singleton<GuiMenuController>.Instance.InfomationUserController.ActiveAll();
                Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(false);
                Singleton<GuiMenuController>.Instance.PrepareBG.gameObject.SetActive(true);


                Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(false);
                Singleton<GuiMenuController>.Instance.PreparationPlaySceneController.Setup();
                break;
        }
        ResetPosition();
    }
    public void ResetPosition()
    {
        _transform.localPosition = DefaultPosition;
    }
    public void turnOnInteracable()
    {
        GetComponent<Button>().interactable = true;
    }
}
