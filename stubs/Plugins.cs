// Stand-ins for Unity Ads (UnityEngine.Advertisements), Unity Analytics, the AdMob and Chartboost ad plug-ins and
// the ControlFreak2 input plug-in. No network is touched and no ad is fetched: each ad that would show prints a
// line "ad: ...".
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool ready;

        /// <summary>
        /// Readiness comes at once from a non-empty game id; the real Unity Ads is ready only after
        /// an ad has loaded over the network.
        /// </summary>
        public static void Initialize(string gameId, bool testMode) => ready = !string.IsNullOrEmpty(gameId);
        public static bool IsReady() => ready;
        public static void Show() { Console.WriteLine("ad: Unity Ads video"); ready = false; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("ad: Unity Ads " + placementId);
            var result = ready ? ShowResult.Finished : ShowResult.Failed;
            ready = false;
            showOptions.resultCallback(result);
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) => Debug.Log("analytics: " + customEventName);
    }
}

namespace admob
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public static class AdPosition
    {
        public const int TOP_CENTER = 1;
    }

    public class Admob
    {
        internal static Admob instance;
        string interstitialId;
        bool interstitialLoaded;

        public static Admob Instance() => instance ??= new Admob();
        public void initAdmob(string bannerID, string fullID) => interstitialId = fullID;
        public void setTesting(bool testing) { }
        public void loadInterstitial() => interstitialLoaded |= !string.IsNullOrEmpty(interstitialId);
        public bool isInterstitialReady() => interstitialLoaded;
        public void loadRewardedVideo(string rewardedVideoID) { }

        public void showInterstitial()
        {
            if (!interstitialLoaded) return;
            Console.WriteLine("ad: AdMob interstitial");
            interstitialLoaded = false;
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) => Console.WriteLine("ad: AdMob banner");
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        internal static bool cached;

        /// <summary>
        /// Caching succeeds at once here; the real Chartboost fetches the ad first and may fail to.
        /// </summary>
        public static void cacheInterstitial(CBLocation location) => cached = true;
        public static void cacheRewardedVideo(CBLocation location) { }

        public static void showInterstitial(CBLocation location)
        {
            if (!cached) return;
            Console.WriteLine("ad: Chartboost interstitial");
            cached = false;
        }
    }
}

namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetKey(KeyCode key) => Input.GetKey(key);
    }
}
