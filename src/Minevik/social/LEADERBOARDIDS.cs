/*
 * A ScriptableObject asset holding two editable lists of leaderboard id entries, one for iOS and
 * one for Android, with add and remove helpers for each. Only the Android list is exposed through
 * LEADERBOARDS, which LeaderboardInit hands to LeaderboardManager at startup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Minevik.social
{
    [System.Serializable]
    public class LEADERBOARDIDS : ScriptableObject
    {
        public System.Collections.Generic.List<MyClass> LEADERBOARDID_IOSS = new List<MyClass>(1);
        public System.Collections.Generic.List<MyClass> LEADERBOARDID_ANDROIDS = new List<MyClass>(1);
        /// <summary>
        /// Returns the Android list itself rather than a copy, so callers see later edits made to
        /// it.
        /// </summary>
        public List<MyClass> LEADERBOARDS
        {
            get
            {
                return LEADERBOARDID_ANDROIDS;
            }
        }
        public void AddIodID()
        {
            LEADERBOARDID_IOSS.Add(new MyClass());
        }
        public void AddAndroidID()
        {
            LEADERBOARDID_ANDROIDS.Add(new MyClass());
        }

        public void RemoveIosID(int index)
        {
            LEADERBOARDID_IOSS.RemoveAt(index);
        }
        public void RemoveAndroidID(int index)
        {
            LEADERBOARDID_ANDROIDS.RemoveAt(index);
        }

        public void Init()
        {
            
        }

        [System.Serializable]
        public class MyClass
        {
            public string leaderboardId = "Enter your leaderboard id in here";
        }
    }

}
