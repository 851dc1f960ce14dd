// Stand-in for Google Play Games' PlayGamesPlatform, the social platform that Activate makes the
// active one. Play Games is not rebuilt here: nobody is signed in (see Local), and each call logs
// one line saying so.
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance.NotRebuilt("initialised");
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }
        public void SignOut() => NotRebuilt("sign-out");
    }
}
