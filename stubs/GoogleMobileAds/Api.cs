// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ads load on the frame after
// LoadAd and show at once, printing what happened. ADS_NO_FILL=google (or all) makes them not fill.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal static class Fill
    {
        /// <summary>Whether the named ad network fills, by the ADS_NO_FILL setting.</summary>
        internal static bool Fills(string network)
        {
            string noFill = Environment.GetEnvironmentVariable("ADS_NO_FILL") ?? "";
            return !(noFill == "all" || Array.IndexOf(noFill.Split(','), network) >= 0);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class Reward : EventArgs
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public enum AdSize
    {
        Banner
    }

    public enum AdPosition
    {
        Top
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();
        private bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        static RewardBasedVideoAd()
        {
            Player.resetting += () => Instance = new RewardBasedVideoAd();
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Player.Later(() =>
            {
                if (!Fill.Fills("google")) return;
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            // Rewards and closes at once, even when no ad is loaded; the real SDK plays the video
            // first and rewards only a watched one.
            loaded = false;
            Player.Log("ads: rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        private bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Player.Later(() =>
            {
                loaded = Fill.Fills("google");
                if (!loaded) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs());
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Player.Log("ads: interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            // Nothing loads: the banner is reported shown at once, while the real BannerView
            // fetches its ad asynchronously.
            Player.Log("ads: banner shown");
        }
    }
}
