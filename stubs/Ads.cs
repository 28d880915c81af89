// Plain stand-in for the ad network, written for this project: an interstitial and a rewarded
// video. An ad is loaded once requested (from the next moment of game time, as a request takes a
// while); Show() "plays" it, raises its events and leaves it unloaded until it is requested again.
using System;
using UnityEngine;

namespace Ads
{
    public class InterstitialAd
    {
        float requestedAt = -1;

        public event Action OnAdClosed;

        public void LoadAd() => requestedAt = Time.time;

        public bool IsLoaded() => requestedAt >= 0 && Time.time > requestedAt;

        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            requestedAt = -1;
            Console.WriteLine("[ad] " + GetType().Name + " shown");
            Played();
            OnAdClosed?.Invoke();
        }

        protected virtual void Played() { }
    }

    /// <summary>A video that pays out when watched to the end, which here it always is.</summary>
    public class RewardedAd : InterstitialAd
    {
        public event Action OnAdRewarded;

        protected override void Played() => OnAdRewarded?.Invoke();
    }
}
