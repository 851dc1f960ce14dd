/*
 * The game's ads: a rewarded video (rewardBasedVideo, whose events the callers subscribe to) and
 * an interstitial, each loaded ahead and loaded again after it shows. instance is the one in the
 * scene.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmobController : MonoBehaviour
{
    public static AdmobController instance;

    public string RewardBasedVideoId;

    public string InterstitialId;

    public RewardBasedVideoAd rewardBasedVideo;

    private InterstitialAd _interstitial;

    private void Awake()
    {
        instance = this;
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
        RequestInterstitial();
    }

    public bool IsAdAvailable()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public void RequestRewardBasedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), RewardBasedVideoId);
    }

    public void ShowRewardBasedVideo()
    {
        rewardBasedVideo.Show();
        RequestRewardBasedVideo();
    }

    private void RequestInterstitial()
    {
        _interstitial = new InterstitialAd(InterstitialId);
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        _interstitial.Show();
        RequestInterstitial();
    }
}
