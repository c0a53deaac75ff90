// Stand-in for the Heyzap ads SDK for Unity (namespace Heyzap): not its code. An ad is always
// available; showing one prints it, and in the next frame the show and its end are reported
// through ADManager.
using UnityEngine;

namespace Heyzap
{
    public class HZShowOptions
    {
        public string Tag;
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
    }

    public class HZBannerShowOptions
    {
        public string Tag;
    }

    public static class HZInterstitialAd
    {
        public static bool IsAvailable(string tag) { return true; }
        public static void Fetch(string tag) { }
        public static void ShowWithOptions(HZShowOptions options) { ADManager.Shown("interstitial", options.Tag, false); }
    }

    public static class HZVideoAd
    {
        public static bool IsAvailable(string tag) { return true; }
        public static void Fetch(string tag) { }
        public static void ShowWithOptions(HZShowOptions options) { ADManager.Shown("video", options.Tag, false); }
    }

    public static class HZIncentivizedAd
    {
        public static bool IsAvailable(string tag) { return true; }
        public static void Fetch(string tag) { }
        public static void ShowWithOptions(HZIncentivizedShowOptions options) { ADManager.Shown("rewarded", options.Tag, true); }
    }

    public static class HZBannerAd
    {
        public static void ShowWithOptions(HZBannerShowOptions options) { Debug.Log("Heyzap: banner shown (" + options.Tag + ")"); }
    }
}
