/*
 * Stands in for the screenshot sharing that FBManager uses. Sharing is not rebuilt here and the
 * stand-in engine draws nothing: each call logs one line; no screenshot is saved, so the saved
 * path is empty.
 */
using UnityEngine;

public static class FBShare
{
    public static string SaveScreenshot(string name)
    {
        Debug.Log("Share: not rebuilt here; no screenshot " + name + " saved");
        return string.Empty;
    }

    public static void ShareScreenshot(string name, string message, string url)
    {
        Debug.Log("Share: not rebuilt here; screenshot " + name + " not shared (" + message + ")");
    }

    public static void ShareImage(string path, string message, string url)
    {
        Debug.Log("Share: not rebuilt here; image " + path + " not shared (" + message + ")");
    }
}
