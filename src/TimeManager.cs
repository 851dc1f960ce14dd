/*
 * The current time of day and date. getTime reads the clock (a coroutine, so callers wait for it as
 * for a time server); the getters give that reading: the time as "HH:mm:ss" and the day as the
 * number yyyyMMdd, which grows from one day to the next.
 */
using System;
using System.Collections;

public class TimeManager
{
    public static TimeManager sharedInstance = new TimeManager();

    private DateTime _now = DateTime.Now;

    public IEnumerator getTime()
    {
        _now = DateTime.Now;
        yield break;
    }

    public string getCurrentTimeNow()
    {
        return _now.ToString("HH:mm:ss");
    }

    public int getCurrentDateNow()
    {
        return int.Parse(_now.ToString("yyyyMMdd"));
    }
}
