// Stand-ins for the ad services: the rewarded-video SDK (UnityEngine.Advertisements: ready once initialized,
// Show reports Finished) and the interstitial wrapper GoogleAds (shows nothing, then calls back).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static Advertisement() { Engine.ServiceResets += () => isInitialized = false; }
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
        public static bool IsReady() => isInitialized;
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Advertisement: " + placementId + " shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

public class GoogleAds : UnityEngine.MonoBehaviour
{
    public static GoogleAds instance;
    public bool isCountTime = true;

    public static void ShowInterstitialStatic(Action onClosed)
    {
        UnityEngine.Debug.Log("GoogleAds: interstitial");
        onClosed?.Invoke();
    }
}
