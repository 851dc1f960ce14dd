// Stand-in for UnityEngine.SocialPlatforms' Local platform. Social services are not rebuilt here:
// nobody is signed in, so sign-in fails and scores and achievements are not reported; each call
// logs one line saying so.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser => this;
        public bool authenticated => false;

        protected void NotRebuilt(string what) => Debug.Log(GetType().Name + ": not rebuilt here; " + what + " (nobody is signed in)");

        public void Authenticate(Action<bool> callback) { NotRebuilt("sign-in fails"); callback?.Invoke(false); }
        public void ReportScore(long score, string board, Action<bool> callback) { NotRebuilt("score " + score + " for " + board + " not reported"); callback?.Invoke(false); }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { NotRebuilt("achievement " + achievementID + " not reported"); callback?.Invoke(false); }
        public void ShowLeaderboardUI() => NotRebuilt("no leaderboard to show");
        public void ShowAchievementsUI() => NotRebuilt("no achievements to show");
    }
}
