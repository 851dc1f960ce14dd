// Stand-in for Firebase Analytics: not rebuilt here; each event is logged on one line with its
// parameters.
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLevelUp = "level_up";
        public const string ParameterLevel = "level";

        public static void LogEvent(string name) => LogEvent(name, new Parameter[0]);
        public static void LogEvent(string name, string parameterName, long parameterValue) => LogEvent(name, new Parameter(parameterName, parameterValue));
        public static void LogEvent(string name, params Parameter[] parameters) =>
            Debug.Log("Analytics (not rebuilt here): " + name + string.Concat(parameters.Select(p => " " + p)));
    }
}
