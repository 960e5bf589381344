// Plain stand-in for the ad SDK's Java bridge (com.midavan.sdk.adbridge.UnityAndroidBridge): no
// ads are shown. Rewarded spots and the interstitial slot keep their loaded state, and results go
// back to the YZAdBridge object through UnityPlayer.UnitySendMessage.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.midavan.sdk.adbridge
{
    public static class UnityAndroidBridge
    {
        const string Receiver = "YZAdBridge";
        static readonly HashSet<int> loadedRewarded = new HashSet<int>();
        static bool interstitialLoaded;

        /// <summary>
        /// Marks the spot loaded and reports it at once.
        /// </summary>
        public static void loadRewardedVideoAd(object activity, int viewId)
        {
            loadedRewarded.Add(viewId);
            UnityPlayer.UnitySendMessage(Receiver, "OnAdLoaded", viewId.ToString());
        }

        /// <summary>
        /// Plays a loaded spot to its end: it is no longer loaded, the reward and the close are
        /// reported. An unloaded spot shows nothing.
        /// </summary>
        public static void showRewardedVideoAd(object activity, int viewId)
        {
            if (loadedRewarded.Remove(viewId))
            {
                UnityPlayer.UnitySendMessage(Receiver, "OnAdRewarded", viewId.ToString());
                UnityPlayer.UnitySendMessage(Receiver, "OnAdClosed", viewId.ToString());
            }
        }

        public static bool isRewardedVideoAdLoaded(object activity, int viewId)
        {
            return loadedRewarded.Contains(viewId);
        }

        public static void loadInterstitialAd(object activity)
        {
            interstitialLoaded = true;
        }

        public static void showInterstitialAd(object activity)
        {
            interstitialLoaded = false;
        }

        public static bool isInterstitialAdLoaded(object activity)
        {
            return interstitialLoaded;
        }

        public static void logLaunch(object activity)
        {
            Debug.Log("UnityAndroidBridge logLaunch");
        }

        public static void sendEvent(object activity, string category, string action, string label)
        {
            Debug.Log("UnityAndroidBridge sendEvent " + category + " " + action + " " + label);
        }

        public static void sendRealTimeEvent(object activity, string category, string action, string label)
        {
            Debug.Log("UnityAndroidBridge sendRealTimeEvent " + category + " " + action + " " + label);
        }

        public static void logMsg(object activity, string msg)
        {
            Debug.Log("UnityAndroidBridge logMsg " + msg);
        }

        public static void setSDKDebugMode(object activity, bool isModeEnable, string logTag)
        {
            Debug.Log("UnityAndroidBridge setSDKDebugMode " + isModeEnable + " " + logTag);
        }

        public static void setFBTestDevice(object activity, string testDevice)
        {
            Debug.Log("UnityAndroidBridge setFBTestDevice " + testDevice);
        }

        public static void setAdmobTestDevice(object activity, string testDevice)
        {
            Debug.Log("UnityAndroidBridge setAdmobTestDevice " + testDevice);
        }
    }
}
