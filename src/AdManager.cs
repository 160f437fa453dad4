/*
 * Keeps one ad object alive across scenes and routes ad requests between three ad SDKs. Awake
 * stores the first instance in the static instence, which the scene scripts call through. Start
 * initialises the SDKs, can show a top banner and turns on AdMob testing. The Show methods try
 * providers in a fixed order and fall back when one is not ready. A finished rewarded video adds
 * coins.
 */
using admob;
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
public class AdManager : MonoBehaviour
{
    /// <summary>
    /// When true, InitialAds takes the test branch, Start enables AdMob testing and LevelSelection
    /// skips locking level buttons.
    /// </summary>
    public bool isTestMod;
    public static bool isDevelopmentComplete;
    public bool isShowBanner;
    public static AdManager instence;
    // Admob
    public string AndroidBannerID,
            AndroidInterstitialID,
            AndroidUnityAds,
            IOSUnityAds,
            IOSBannerID,
            IOSInterstitialID,
            RewadedVideoID;
    private void Awake()
    {
        // Only the first instance claims the static field and survives scene loads; a copy in a
        // later scene leaves instence pointing at the first.
        if (instence == null)
        {
            instence = this;
            DontDestroyOnLoad(instence);
        }

        
    }

    
    // Use this for initialization
    void Start()
    {
        
        InitialAds();

        if (isShowBanner)
        {
            ShowBanner();
        }

        if (isTestMod)
        {
            Admob.Instance().setTesting(true);
        }
    
    }

    /// <summary>
    /// Each scene's Start calls this again, so the SDKs are re-initialised and ads re-cached on
    /// every scene load. Both branches read the Android and Unity Ads IDs but none of the iOS
    /// fields. The test branch loads no rewarded video.
    /// </summary>
    public void InitialAds()
    {
        if (isTestMod)
        {
            Admob.Instance().initAdmob("YOUR_ADMOB_TEST_BANNER_ID", "YOUR_ADMOB_TEST_INTERSTITIAL_ID");
            Admob.Instance().loadInterstitial();
            Chartboost.cacheInterstitial(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            Advertisement.Initialize(AndroidUnityAds, isTestMod);
        }
        else
        {
            Admob.Instance().initAdmob(AndroidBannerID, AndroidInterstitialID);
            Admob.Instance().loadInterstitial();
            Admob.Instance().loadRewardedVideo(RewadedVideoID);
            Chartboost.cacheInterstitial(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            Advertisement.Initialize(AndroidUnityAds, isTestMod);
           
        }

    }
    public void ShowBanner()
    {
        Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
    }


    /// <summary>
    /// Tries the AdMob interstitial if loaded, then Unity Ads if ready, then the cached Chartboost
    /// interstitial. Most scene buttons call this before changing scene.
    /// </summary>
    public void ShowI_U_C()
    {

        if (Admob.Instance().isInterstitialReady() == true)
        {
            Admob.Instance().showInterstitial();
        }
        else if (Advertisement.IsReady() == true)
        {
            Advertisement.Show();
        }
        else
        {
            ShowChartBoost();
        }
    }

    /// <summary>
    /// Same chain as ShowI_U_C, but Unity Ads is tried before AdMob.
    /// </summary>
    public void ShowU_I_C()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }


        else if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
        }
        else
        {
            ShowChartBoost();
        }
    }

    /// <summary>
    /// Shows Unity Ads if ready; otherwise it asks AdMob to show its interstitial without first
    /// checking that it is loaded.
    /// </summary>
    public void ShowU_I()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            Admob.Instance().showInterstitial();
        }
    }



    public void ShowChartBoost()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }


    public void ShowRewardedVideoUnity()
    {
        var options = new ShowOptions { resultCallback = HandleShowResult };
        // The result comes back later through HandleShowResult.
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a finished view pays out: 50 coins are added to the saved Coins total, so 120
            // becomes 170. Skipped and failed views change nothing.
            case ShowResult.Finished:
                {
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 50);
                    Analytics.CustomEvent("Rewarded Video Successufl");
                }
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }

    }
}
