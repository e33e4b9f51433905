using AudienceNetwork;
using UnityEngine;

/// <summary>
/// The fallback interstitial, on the Audience Network.
/// </summary>
public class FacebookAdsHelper
{
    private const string placementId = "INSERT_AUDIENCE_NETWORK_PLACEMENT_ID_HERE";

    private GameObject owner;

    private InterstitialAd interstitialAd;

    private bool isLoaded;

    public FacebookAdsHelper(GameObject obj)
    {
        owner = obj;
    }

    public void LoadInterstitial()
    {
        interstitialAd = new InterstitialAd(placementId);
        interstitialAd.Register(owner);
        interstitialAd.InterstitialAdDidLoad = delegate
        {
            isLoaded = true;
        };
        interstitialAd.LoadAd();
    }

    public bool isInterstitialLoaded()
    {
        return isLoaded;
    }

    /// <summary>
    /// Shows the loaded ad and loads the next one, so every later game over has one ready.
    /// </summary>
    public void ShowInterstitial()
    {
        interstitialAd.Show();
        isLoaded = false;
        LoadInterstitial();
    }
}
