/*
 * Stands in for the local notifications of the shop's timed rewards. Local notifications are not
 * rebuilt here: each call logs one line saying what would be scheduled or cancelled.
 */
using UnityEngine;

public class NotificationScheduleController : MonoBehaviour
{
    public void NotificationSchedule(int id, long delayMilliseconds, string title, string message)
    {
        Debug.Log("Notifications: not rebuilt here; #" + id + " \"" + title + "\" (" + message + ") in " + delayMilliseconds + " ms");
    }

    public void CancleNotificationSchedule(int id)
    {
        Debug.Log("Notifications: not rebuilt here; #" + id + " cancelled");
    }
}
