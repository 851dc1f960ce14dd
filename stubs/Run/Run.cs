// Stand-in for the Run helper: runs an action once every frame, from the next frame on, on the
// CoroutineHelper's coroutines, until it is aborted.
using System;
using System.Collections;

public class Run
{
    bool aborted;

    public static Run EachFrame(Action action)
    {
        var run = new Run();
        CoroutineHelper.Instance.StartCoroutine(run.Loop(action));
        return run;
    }

    IEnumerator Loop(Action action)
    {
        yield return null;
        while (!aborted)
        {
            action();
            yield return null;
        }
    }

    public void Abort() { aborted = true; }
}
