/*
 * Static wrapper over the YZAdBridge singleton for a single interstitial slot: load it, show it,
 * and ask whether one is ready.
 */
using NorvoBex.Platforms;

namespace NorvoBex.Api
{
    public class InterstitialAd
    {

        public static void LoadAd() { 
            YZAdBridge.Instance.LoadInterstitialAd();
        }

        public static void ShowAd() { 
            YZAdBridge.Instance.ShowInterstitialAd();
        }

        public static bool IsAdLoaded() { 
            return YZAdBridge.Instance.IsInterstitialAdLoaded();
        }
    }
}
