using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Events;

namespace Minevik.social
{
    public static class LeaderboardManager
    {
        public static bool LEADERBOARD_INIT_IS_INITIALIZED = false;

        private static List<LEADERBOARDIDS.MyClass> _LEADERBOARDIDS;

        public static List<LEADERBOARDIDS.MyClass> LEADERBOARDIDS { get => _LEADERBOARDIDS; set => _LEADERBOARDIDS = value; }

        private static float achievementProgress = 100f;
        #region APIs
        public static void Init()
        {
            InitSetting();
            AuthAndroid();
        }
        public static void AuthAndroid()
        {
            Social.localUser.Authenticate(success =>
            {
                OnConnectionResponse(success);
            });
        }

        public static void Logout()
        {
            PlayGamesPlatform.Instance.SignOut();
        }
        static void OnConnectionResponse(bool authenticated)
        {
            if (authenticated)
            {
                Singleton<GuiMenuController>.Instance.Setting.ChangeStateGoogle(true);
                GPG_CloudSaveSystem.Instance.LoadFromCloud();
            }
            else
            {

            }
        }
        static void serviceNotReadyHandler(string error)
        {
            // oops look like service is not ready

            Debug.Log("Service is not ready !");

        }

        static void serviceReadyHandler()
        {
            // ok you've good to go

            Debug.Log("Service is ready");
        }
        public static void ProcessAuthenticate(bool success)
        {
            
        }

        static ILeaderboard lb;
        /// <summary>
        /// Shows the leaderboard UI and logs the configured leaderboard ids.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Social.ShowLeaderboardUI();
            for (int i = 0; i < LEADERBOARDIDS.Count; i++)
            {
                Debug.Log(LEADERBOARDIDS[i].leaderboardId);
            }
        }

        /// <summary>
        /// Shows the achievement UI.
        /// </summary>
        public static void ShowAchievementUI()
        {
            if (IsInitialized())
            {
                Social.ShowAchievementsUI();  // show achievements UI
            }
            else
            {
                AuthAndroid();
            }
        }
        /// <summary>
        /// Determines whether the user is authenticated.
        /// </summary>
        /// <returns><c>true</c> if is authenticated; otherwise, <c>false</c>.</returns>
        public static bool IsInitialized()
        {
            return Social.Active.localUser.authenticated;
        }
      
        /// <summary>
        /// Reports the score for a particular leaderboard if the user is authenticated; otherwise starts authentication.
        /// </summary>
        /// <param name="score">Score.</param>
        /// <param name="Leaderboard_id">The id of the leaderboard you want to report the score to.</param>
        public static void ReportScore(int score, string Leaderboard_id)
        {
            if (IsInitialized())
            {
                // report score
                Social.Active.ReportScore(score, Leaderboard_id, success =>
                {
                    if (success)
                        Debug.Log("Update score success!");
                    else
                        Debug.Log("Update score fail!");
                });
            }
            else
            {
                // authenticate user:

                LeaderboardManager.AuthAndroid();
            }
        }
     
        /// <summary>
        /// Unlocks an achievement if the user is authenticated; otherwise starts authentication.
        /// </summary>
        /// <param name="achievementId">Achievement identifier.</param>
        public static void UnlockAchievement(string achievementId)
        {
            if (IsInitialized())
            {
                Social.Active.ReportProgress(achievementId, achievementProgress, succes =>
                {
                    if (succes)
                        Debug.Log("Unlock Achievement succes!");
                    else
                        Debug.Log("Unlock Achievement fail!");
                });
            }
            else
            {
                // authenticate user:

                LeaderboardManager.AuthAndroid();
            }
        }
        public static void InitSetting()
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
            PlayGamesPlatform.InitializeInstance(config);
            // recommended for debugging:
            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();
        }
        #endregion
    }
}
