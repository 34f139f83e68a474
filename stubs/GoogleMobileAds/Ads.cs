// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an ad loads at once and showing one is printed.
// Nothing is bought and no network is used.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs { }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
#pragma warning disable 67 // an ad here never fails to load
        public event EventHandler<EventArgs> OnAdFailedToLoad;
#pragma warning restore 67
        bool visible;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }
        public void LoadAd(AdRequest request) { OnAdLoaded?.Invoke(this, EventArgs.Empty); }

        // Printed when what the player sees changes.
        public void Show() { if (!visible) Engine.Print("[ad] banner shown"); visible = true; }
        public void Hide() { if (visible) Engine.Print("[ad] banner hidden"); visible = false; }
        public void Destroy() { Engine.Print("[ad] banner destroyed"); }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;
        bool loaded;

        public InterstitialAd(string adUnitId) { }
        /// <summary>
        /// Unlike the SDK, which loads over the network and reports later, this only sets the flag.
        /// </summary>
        public void LoadAd(AdRequest request) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("[ad] interstitial shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy() { loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId) { loaded = true; }
        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("[ad] reward video shown");
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The SDK raises these after the video plays and is closed; here all three come at
            // once inside Show.
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
