// Stand-in for the Facebook SDK's FB. Facebook is not rebuilt here: the SDK initialises, nobody is
// signed in, a login attempt fails (the result is cancelled), and every request answers with an
// error; each call logs one line saying so. Also the SDK's delegates and HttpMethod.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public enum HttpMethod { GET, POST }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn => false;
        public static string AppId => "";

        static void NotRebuilt(string what) => Debug.Log("Facebook: not rebuilt here; " + what + " (nobody is signed in)");

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            NotRebuilt("initialised");
            // Called at once, before Init returns; the Facebook SDK calls it later, once
            // initialisation has finished.
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Does nothing here; the Facebook SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            NotRebuilt("login fails");
            // The callback gets a cancelled result with no error, as if the player closed the
            // login dialog; the SDK reports the real outcome.
            callback?.Invoke(new Result(null, true));
        }

        public static void LogOut() { }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            NotRebuilt("request " + query + " fails");
            callback?.Invoke(new Result("Not logged in", false));
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            NotRebuilt("app request fails");
            callback?.Invoke(new Result("Not logged in", false));
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            NotRebuilt("share fails");
            callback?.Invoke(new Result("Not logged in", false));
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
            string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            NotRebuilt("share fails");
            callback?.Invoke(new Result("Not logged in", false));
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                NotRebuilt("no access token to refresh");
                callback?.Invoke(new Result("Not logged in", false));
            }

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                NotRebuilt("app invite fails");
                callback?.Invoke(new Result("Not logged in", false));
            }
        }
    }
}
