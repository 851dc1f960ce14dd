// Stand-in for Google Mobile Ads' interstitial ad. Ads are not rebuilt here: a load succeeds at
// once, and showing logs one line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { loaded = true; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ads: not rebuilt here; interstitial " + adUnitId + " shown and closed");
        }
    }
}
