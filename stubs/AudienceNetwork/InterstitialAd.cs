// Stand-in for the Audience Network SDK's interstitial (AudienceNetwork): loads on the frame after
// LoadAd unless ADS_NO_FILL names "audience" (or is all), and prints when shown.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();

    public class InterstitialAd
    {
        private bool loaded;
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;

        public InterstitialAd(string placementId)
        {
        }

        public void Register(GameObject gameObject)
        {
        }

        public void LoadAd()
        {
            Player.Later(() =>
            {
                loaded = GoogleMobileAds.Api.Fill.Fills("audience");
                if (loaded) InterstitialAdDidLoad?.Invoke();
            });
        }

        public bool Show()
        {
            if (!loaded) return false;
            loaded = false;
            Player.Log("ads: audience network interstitial shown");
            return true;
        }
    }
}
