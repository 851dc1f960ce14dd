/*
 * The tutorial's menu part (the "MenuTutorial" scene, found by the name "MenuTutorialController").
 * DoneGuideCard ends the card step (Card2: a card dragged into the battle deck): the tutorial goes
 * on to the shop step and saves it, so the next start resumes there.
 */
using UnityEngine;

public class MenuTutorialController : MonoBehaviour
{
    public void DoneGuideCard()
    {
        TutorialController.Instance.Done(TutorialController.StepProgress.Card2);
    }
}
