// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): no ad network is reached. An interstitial
// prints that it shows; a rewarded ad prints and grants its reward at once.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class Reward
    {
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void Show() => Debug.Log("ads: interstitial " + adUnitId + " shown");
    }

    public class RewardedAd
    {
        readonly string adUnitId;
        public RewardedAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void Show(Action<Reward> userEarnedReward)
        {
            Debug.Log("ads: rewarded video " + adUnitId + " shown");
            userEarnedReward(new Reward());
        }
    }
}
