/*
 * Wraps Google Mobile Ads interstitial and rewarded-video ads, using a FacebookAdsHelper
 * interstitial as the fallback. The GameObject constructor creates that fallback and, unless
 * GameStats reports ads removed, starts loading an interstitial. A closed interstitial reloads
 * itself, and a failed load makes the fallback load instead. For rewarded video,
 * setupRewardVideoAds must run before the register, show and isLoaded methods, because it is the
 * only place rewardBasedVideo is assigned. It then attaches the caller's handlers and starts a
 * load.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdsHelper
{
    private const string rewardedVideoId = "INSERT_ANDROID_REWARDED_VIDEO_AD_UNIT_ID_HERE";

    private RewardBasedVideoAd rewardBasedVideo;

    private bool rewardBasedEventHandlersSet;

    private InterstitialAd interstitial;

    /// <summary>
    /// Assigned only by the GameObject constructor; showAds falls back to it whenever the AdMob
    /// interstitial is not ready.
    /// </summary>
    private FacebookAdsHelper fbAdsHelper;

    public AdsHelper(GameObject obj)
    {
        this.fbAdsHelper = new FacebookAdsHelper(obj);
        if (!GameStats.isRemoveAds())
        {
            this.RequestInterstitial();
        }
    }

    /// <summary>
    /// Sets no fields, so showAds needs the other constructor; only the rewarded-video methods work
    /// here, and only after setupRewardVideoAds.
    /// </summary>
    public AdsHelper()
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        // Reloads the same interstitial object after it is shown and closed, so the next showAds
        // call finds one ready.
        this.interstitial.LoadAd(this.createAdRequest());
    }

    public void HandleInterstitialFailedLoaded(object sender, EventArgs args)
    {
        // The AdMob interstitial is not retried here; only the fallback loads, and showAds then
        // serves it through its second branch.
        this.fbAdsHelper.LoadInterstitial();
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void registerVideoAdsEventHandler(EventHandler<EventArgs> HandleRewardBasedVideoLoaded, EventHandler<EventArgs> HandleRewardBasedVideoClosed, EventHandler<Reward> HandleRewardBasedVideoRewarded)
    {
        // Reuses the two-handler overload for the closed and rewarded handlers, then adds the
        // loaded handler; rewardBasedVideo must already be assigned.
        this.registerVideoAdsEventHandler(HandleRewardBasedVideoClosed, HandleRewardBasedVideoRewarded);
        this.rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
    }

    public void registerVideoAdsEventHandler(EventHandler<EventArgs> HandleRewardBasedVideoClosed, EventHandler<Reward> HandleRewardBasedVideoRewarded)
    {
        // These are += subscriptions, so calling this twice with the same handlers delivers each
        // event twice.
        this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardBasedEventHandlersSet = true;
    }

    public void RequestInterstitial()
    {
        // Each call replaces the field with a new ad object and wires handlers to that object
        // before loading it.
        this.interstitial = new InterstitialAd("INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE");
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedLoaded;
        this.interstitial.LoadAd(this.createAdRequest());
    }

    private void RequestBanner()
    {
        // The banner is loaded at the top of the screen and is not kept in a field.
        new BannerView("INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE", AdSize.Banner, AdPosition.Top).LoadAd(this.createAdRequest());
    }

    private void requestRewardVideo(string adUnitId)
    {
        this.rewardBasedVideo.LoadAd(this.createAdRequest(), adUnitId);
    }

    public void requestRewardVideo()
    {
        this.requestRewardVideo(AdsHelper.rewardedVideoId);
    }

    public void setupRewardVideoAds(EventHandler<EventArgs> HandleRewardBasedVideoClosed, EventHandler<Reward> HandleRewardBasedVideoRewarded)
    {
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        // Handlers are attached before the load request, so a load that finishes quickly still
        // raises the caller's events.
        this.registerVideoAdsEventHandler(HandleRewardBasedVideoClosed, HandleRewardBasedVideoRewarded);
        this.requestRewardVideo(AdsHelper.rewardedVideoId);
    }

    public void setupRewardVideoAds(EventHandler<EventArgs> HandleRewardBasedVideoLoaded, EventHandler<EventArgs> HandleRewardBasedVideoClosed, EventHandler<Reward> HandleRewardBasedVideoRewarded)
    {
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.registerVideoAdsEventHandler(HandleRewardBasedVideoLoaded, HandleRewardBasedVideoClosed, HandleRewardBasedVideoRewarded);
        this.requestRewardVideo(AdsHelper.rewardedVideoId);
    }

    public void showAds()
    {
        // The null check covers the case where the constructor skipped RequestInterstitial because
        // ads were removed; control then falls to the fallback helper.
        if (this.interstitial != null && this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else if (this.fbAdsHelper.isInterstitialLoaded())
        {
            this.fbAdsHelper.ShowInterstitial();
        }
    }

    public void showVideoAds()
    {
        // Does nothing when no video is loaded; callers can check isRewardVideoLoaded first.
        if (this.rewardBasedVideo.IsLoaded())
        {
            this.rewardBasedVideo.Show();
        }
    }

    public bool isRewardVideoLoaded()
    {
        return this.rewardBasedVideo.IsLoaded();
    }
}
