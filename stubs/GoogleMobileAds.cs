// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service: a request loads on
// a later frame, or fails while the host is offline; showing an ad prints a line and raises what
// a viewer would cause.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(), IABBanner = new AdSize(), Leaderboard = new AdSize(),
            MediumRectangle = new AdSize(), SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) { }
        public static void SetiOSAppPauseOnBackground(bool pause) { }
    }

    /// <summary>What every kind of ad shares: loading, and the events of a load and a showing.</summary>
    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected bool loaded, destroyed;

        public void LoadAd(AdRequest request) => Engine.Later(() =>
        {
            if (destroyed)
                return;
            if (Application.internetReachability == NetworkReachability.NotReachable)
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No network" });
            else
            {
                loaded = true;
                Loaded();
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
        });

        protected virtual void Loaded() { }
        public bool IsLoaded() => loaded;

        protected void Open(string what)
        {
            Debug.Log("[ad] " + what + " shown");
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void Close() => OnAdClosed?.Invoke(this, EventArgs.Empty);
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        protected override void Loaded() => Debug.Log("[ad] banner shown");
        public void SetPosition(AdPosition adPosition) { }
        public void SetPosition(int x, int y) { }

        public void Destroy()
        {
            destroyed = true;
            Debug.Log("[ad] banner removed");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) { }
        public void Destroy() => destroyed = true;

        /// <summary>
        /// Opening and closing both happen inside this call, while a real interstitial stays on
        /// screen until the user dismisses it.
        /// </summary>
        public void Show()
        {
            Open("interstitial");
            Close();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);

        /// <summary>The viewer watches the whole video.</summary>
        public void Show()
        {
            // Started, rewarded and closed all fire inside this call with a fixed reward, while
            // the real SDK raises them as the video plays and takes the reward from the ad unit's
            // settings.
            Open("rewarded video");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Close();
        }
    }
}
