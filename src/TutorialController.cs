/*
 * Where the player is in the tutorial: the step (StepProgress), its state, and whether the current
 * step has a card the player is obliged to use (ExistObligatory). Gamemanager.CheckTutorial sets
 * the step from the saved "TutorialsStep" and the scenes read it; Done moves on to the next step.
 */
using UnityEngine;

public class TutorialController : Singleton<TutorialController>
{
    public enum StepProgress
    {
        Intro,
        Battle,
        Battle1,
        Battle2,
        Battle3,
        Card,
        Card2,
        Shop,
        Map1,
        Map2
    }

    public StepProgress Step;

    public EStateTutorials StateTutorial;

    public bool ExistObligatory;

    // The steps in the order in which Gamemanager.CheckTutorial routes them (Battle1 with Battle).
    static readonly StepProgress[] Order = { StepProgress.Battle, StepProgress.Battle1, StepProgress.Card, StepProgress.Card2, StepProgress.Shop, StepProgress.Map1, StepProgress.Map2, StepProgress.Battle2, StepProgress.Battle3 };

    /// <summary>The task of this step is done: the next step is saved, so the next start resumes there; after the last one the tutorial is DONE.</summary>
    public void Done(StepProgress step)
    {
        if (Step != step || StateTutorial == EStateTutorials.DONE) return;
        int next = System.Array.IndexOf(Order, step) + 1;
        if (next < Order.Length)
        {
            Step = Order[next];
            PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", Step.ToString());
        }
        else
        {
            StateTutorial = EStateTutorials.DONE;
            PlayerPrefs.SetString(StaticDatagame.Tutorials, "DONE");
        }
    }
}
