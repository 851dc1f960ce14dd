/*
 * Where the player is in the tutorial: the step (StepProgress), its state, and whether the current
 * step has a card the player is obliged to use (ExistObligatory). Gamemanager.CheckTutorial sets
 * the step from the saved "TutorialsStep" and the scenes read it.
 */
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
}
