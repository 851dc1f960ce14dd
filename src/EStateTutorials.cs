/*
 * The state of the tutorial: under way, finished, or a tutorial battle being played.
 */
public enum EStateTutorials
{
    INPROGRESS,
    DONE,
    PLAYING
}
