using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept from the splash screen on. Shows the interstitial before a level unless remove-ads was
/// bought, plays the rewarded video that continues a failed round, and reports to the leaderboard.
/// </summary>
public class GoogleMobileAdsDemoScript1 : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript1 Instance { get; set; }
    InterstitialAd interstitial;
    RewardedAd rewardedAd;

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        interstitial = new InterstitialAd("INTERSTITIAL_ID_PLACEHOLDER");
        rewardedAd = new RewardedAd("REWARDED_ID_PLACEHOLDER");
    }

    public void ShowInterstitial()
    {
        // Purchaser stores ads = 1 when remove-ads is bought.
        if (PlayerPrefs.GetInt("ads", 0) != 1)
        {
            interstitial.Show();
        }
    }

    public static void AddScoreToLeaderboard(string leaderboardId, int score)
    {
        Social.ReportScore(score, leaderboardId, success => print("leaderboard report " + (success ? "sent" : "failed")));
    }

    /// <summary>
    /// With no connection the offer ends as declining does. Otherwise the rewarded video plays and
    /// its reward reloads the round, which bowAndArrow1.Start resumes from the saved score.
    /// </summary>
    public IEnumerator checkInternetConnection222()
    {
        yield return null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            bowAndArrow1.instance.loadingScreen.SetActive(false);
            bowAndArrow1.instance.setfillAmount_1();
        }
        else
        {
            rewardedAd.Show(reward =>
            {
                PlayerPrefs.SetInt("watchVideoSuccess", 1);
                SceneManager.LoadSceneAsync("FruitArrow");
            });
        }
    }
}
