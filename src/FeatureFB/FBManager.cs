/*
 * Wraps the Facebook SDK in one persistent component. Awake starts the SDK. A login or token
 * refresh then loads the player's greeting and picture through Graph queries that are picked from
 * listQuery by index. Login stores caller callbacks, and OnLogin or RefreshCallback fires them
 * once and clears them. Sharing, invites and requests pass inspector strings to the SDK.
 * Screenshot sharing is split into a save step that records a path and a share step that reads it,
 * so SaveScreenshotToPath must finish before ShareScreenshotFormPath.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Facebook.Unity;
using System;
using MEC;

namespace FeatureFB
{
    public class FBManager : MonoBehaviour
    {
        /// <summary>
        /// Backing field for Instance; the first FBManager to wake claims it, and any later one
        /// destroys its own object.
        /// </summary>
        private static FBManager _instance = null;

        /// <summary>
        /// Multicast delegates: each Login call adds to them, so handlers from several calls made
        /// before a result all run together, then the field is set to null.
        /// </summary>
        private Action onLoginComplete;
        private Action onLoginFail;

        /// <summary>
        /// Set only by CSaveSreenshot; while it is empty, ShareScreenshotFormPath does nothing.
        /// </summary>
        private string TwoStepScreenshotPath;

        private string TwoStepScreenshotName = "Screenshot";

        private string OneStepScreenshotName = "OneStepScreenshot";

        private string message = "Screenshot my game #screenShare";

        public string userName;
        /// <summary>
        /// Holds the loaded picture, and is set back to defaultProfiles once logout is seen.
        /// </summary>
        public Sprite profiles;
        public Sprite defaultProfiles;
        /// <summary>
        /// Used by position: 0 feeds GetUserName, 1 feeds GetImage, 4 is the score query and 5 is
        /// appended to the app id when posting a score, so the list needs at least six entries.
        /// </summary>
        public List<string> listQuery;

        [Header("Share Facebook")]
        [Tooltip("Path need not inclue Https:// ")]
        public string appLinkShare;
        public string titleShare;
        public string descriptionShare;

        public static FBManager Instance
        {
            get
            {
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        [Header("Invite")]
        [Tooltip("Path need not inclue Https:// ")]
        public string appLinkUrl;
        public string appImagePreview;

        [Header("request")]
        public string messageRequest = string.Empty;
        public string dataGameRequest = string.Empty;
        public string titleGameRequest = string.Empty;
        /// <summary>
        /// The first load starts the SDK with OnInitComplete and OnHideUnity as callbacks; if the
        /// SDK is already up, it only reports the app as activated.
        /// </summary>
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }

            if (!FB.IsInitialized)
            {
                FB.Init(OnInitComplete, OnHideUnity);
            }
            else
            {
                FB.ActivateApp();
            }
        }


        public void Login(Action onComplete = null, Action onFail = null)
        {
            onLoginComplete += onComplete;
            onLoginFail += onFail;
             
            var permissions = new List<string>
            {
                "publish_actions"
            };

            FB.LogInWithPublishPermissions(permissions, OnLogin);
            permissions.Add("public_profile");
        }

        /// <summary>
        /// If the result has an error, neither callback runs and both stay registered; a login that
        /// fails without an error runs and clears only onLoginFail.
        /// </summary>
        void OnLogin( ILoginResult result)
        {
           
            if (result.Error != null)
            {
            }
            else if (FB.IsLoggedIn)
            {
                AccessToken aToken = AccessToken.CurrentAccessToken;

                _Load();
                if (onLoginComplete != null)
                {
                    onLoginComplete();
                    onLoginComplete = null;
                }
            }
            else if(onLoginFail != null)
            {
                onLoginFail();
                onLoginFail = null;
            }              
        }

        void OnInitComplete()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
                // With a stored session, _Load runs here and again in RefreshCallback, which also
                // fires any pending login callback.
                FB.Mobile.RefreshCurrentAccessToken(RefreshCallback);
                if (FB.IsLoggedIn)
                {
                    _Load();
                    
                }
            }
        }

        private void RefreshCallback(IAccessTokenRefreshResult result)
        {
            if (FB.IsLoggedIn)
            {
                if (onLoginComplete != null)
                {
                    onLoginComplete();
                    onLoginComplete = null;
                }
              _Load();
            }
        }

        /// <summary>
        /// Stops game time while the SDK interface covers the game, and sets it back to 1 when the
        /// game shows again.
        /// </summary>
        void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        public bool IsLogin()
        {
            return FB.IsLoggedIn;
        }

        public void LogOut()
        {

            if (FB.IsLoggedIn)
            {
                FB.LogOut();

                Timing.RunCoroutine(CheckLogOutSuccesfull().CancelWith(gameObject));
            }

        }

        /// <summary>
        /// While still logged in, it waits 0.2 seconds and starts itself again; otherwise it
        /// restores the default picture.
        /// </summary>
        IEnumerator<float> CheckLogOutSuccesfull()
        {
            
            if (FB.IsLoggedIn)
            {
                yield return Timing.WaitForSeconds(0.2f);
                Timing.RunCoroutine(CheckLogOutSuccesfull().CancelWith(gameObject));
            }else
            {
                profiles = defaultProfiles;
            }

            yield break;
        }

        /// <summary>
        /// Both requests go out together; each callback updates its own field, and a failed name
        /// query leaves userName unchanged.
        /// </summary>
        public void _Load()
        {          
            FB.API(listQuery[0], HttpMethod.GET, GetUserName);
            FB.API(listQuery[1], HttpMethod.GET, GetImage);
        }

        public void GetUserName(IGraphResult result)
        {
            if(result.Error != null)
            {
            }
            else
            {
                userName = string.Format("Hi ! {0}", result.ResultDictionary["first_name"]);
            }
        }

        public void GetImage(IGraphResult result)
        {
            if (result.Texture != null)
            {
                // Takes a 128 by 128 region from the texture's lower-left corner with a centred
                // pivot, so the texture must be at least that size.
                profiles = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f));
            }
        }


        public void FacebookGameRequest()
        {
            // Limits the recipient picker to friends who already use the app.
            List<object> filters = new List<object>() { "app_users" };
            FB.AppRequest(messageRequest, null,
                          filters,
                          null, null, dataGameRequest, titleGameRequest, RequestCallBack);
        }

        public void FacebookInvite()
        {
            // The stored strings have no scheme, so one is added before each Uri is built.
            FB.Mobile.AppInvite(
                new Uri("https://" + appLinkUrl),
                new Uri("https://" + appImagePreview),
                InviteCallBack);
        }

        private void InviteCallBack(IAppInviteResult result)
        {
            if (result.Cancelled)
            {
                return;
            }
        }

        private void RequestCallBack(IAppRequestResult result)
        {
            if (result.Cancelled)
            {
                return;
            }
        }


        public void FacebookInviteAllFriends()
        {

        }

        public void Share()
        {
            FB.ShareLink(new Uri("https://" + appLinkShare), titleShare,
                  descriptionShare, null,
                  OnShare);
        }

        public void ShareWithFriend()
        {
            FB.FeedShare(
                toId: string.Empty,
                link: new Uri("https://" + appLinkShare),
                linkName: "check out link",
                linkCaption: "Let's play game with me!",
                linkDescription: string.Empty,
                picture: new Uri("https://" + appImagePreview),
                mediaSource: string.Empty,
                callback: null);
        }



        private void OnShare(IShareResult result)
        {
            if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
            {
                Debug.Log("Share Link error : " + result.Error);
            }
            else if (!string.IsNullOrEmpty(result.PostId))
            {
                Debug.Log(result.PostId);
            }
            else
            {

            }
        }

        /// <summary>
        /// Yields one frame before capturing, then records the saved path for the later share step.
        /// </summary>
        IEnumerator<float> CSaveSreenshot()
        {
            yield return 0;

            TwoStepScreenshotPath = FBShare.SaveScreenshot(TwoStepScreenshotName);
        }

        IEnumerator<float> COneStepShare()
        {
            yield return 0;

            FBShare.ShareScreenshot(OneStepScreenshotName, message, string.Empty);

        }

        public void SaveScreenshotToPath()
        {
            Timing.RunCoroutine(CSaveSreenshot().CancelWith(gameObject));
        }

        public void ShareScreenshotFormPath()
        {
            if (!string.IsNullOrEmpty(TwoStepScreenshotPath))
            {
                FBShare.ShareImage(TwoStepScreenshotPath, message, string.Empty);
            }
            else
            {

            }
        }

        public void ShareScreenshot()
        {
            Timing.RunCoroutine(COneStepShare().CancelWith(gameObject));
        }

        public void GetScoreFB()
        {
            FB.API(listQuery[4], HttpMethod.GET, ScoreCallBack);
        }
        /// <summary>
        /// Each parsed entry must be a dictionary with a user dictionary that holds an id, or the
        /// casts throw; a 128 by 128 picture request with an empty handler is then sent for each
        /// player.
        /// </summary>
        void ScoreCallBack(IGraphResult result)
        {
            var scores = Ulti.DeserializeScores(result.RawResult);
            int count = 0;
            foreach (var item in scores)
            {
                var itemDict = (Dictionary<string, object>)item;
                var userDict = (Dictionary<string, object>)itemDict["user"];

                string pictureUrl = Ulti.GetPictureURL(userDict["id"].ToString(), 128, 128);
                FB.API(pictureUrl, HttpMethod.GET, delegate (IGraphResult pictureResult) {
                });
                count++;
            }
        }

        public void SetScoreFB(int value)
        {
            var scoreData = new Dictionary<string, string>();
            scoreData["score"] = value.ToString();

            // The score is sent as a string field named score, so 250 is sent as "250".
            FB.API(FB.AppId+ listQuery[5], HttpMethod.POST, delegate (IGraphResult result) 
            {
            }, scoreData);
        }
    }
    
}
