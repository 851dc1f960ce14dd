/*
 * Runs once at startup: after a frame it copies the Android id list into LeaderboardManager, and a
 * frame later starts Google Play Games setup unless that is already done. It then sets the shared
 * flag and destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Minevik.social
{
    public class LeaderboardInit : MonoBehaviour
    {
        public LEADERBOARDIDS leaderboardIds;


        public LeaderboardInit()
        {
           
        }

        public void SetLEADERBOARDIDS(LEADERBOARDIDS leaderboard)
        {
            this.leaderboardIds = leaderboard;
        }

        IEnumerator Start()
        {
            yield return 0;
            // leaderboardIds must be set by this point, or this line throws.
            LeaderboardManager.LEADERBOARDIDS = leaderboardIds.LEADERBOARDS;
            PlayerPrefs.Save();
            yield return 0;

            if (!LeaderboardManager.LEADERBOARD_INIT_IS_INITIALIZED)
            {
                // google play games authentication
                LeaderboardManager.Init();
            }
            LeaderboardManager.LEADERBOARD_INIT_IS_INITIALIZED = true;
            Object.Destroy(this.gameObject);
        }
    }
}
