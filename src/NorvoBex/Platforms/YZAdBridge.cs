/*
 * Connects the rewarded-ad API to the Android layer. Ad requests are forwarded to the
 * AndroidBridge singleton, and incoming ad events, each carrying a view id as a decimal string,
 * are routed to per-id callbacks. On PlatformType.Midavan the first bridge creates three callback
 * tables, calls AndroidBridge Init and hands itself to RewardedAd.SetupAds. Callers register one
 * Action per id and event, and the OnAd methods then look it up and run it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NorvoBex.Api;

namespace NorvoBex.Platforms
{
    public class YZAdBridge : MonoBehaviour
    {
        /// <summary>
        /// Keyed by view id with one action per id, so registering again for an id replaces the
        /// earlier callback instead of adding to it.
        /// </summary>
        private Dictionary<int, Action> adLoadedActions;
        private Dictionary<int, Action> adRewardedActions;
        private Dictionary<int, Action> adClosedActions;

        public static YZAdBridge Instance { get; private set; }
        void Awake()
        {
            // The dictionaries exist only on the Midavan channel, so the callback and Register
            // methods throw elsewhere. Only the first bridge sets up; the check below keeps it
            // across scene loads and destroys a later copy.
            if(Setting.Channeltype == PlatformType.Midavan && Instance == null) {
                adLoadedActions = new Dictionary<int, Action>();
                adRewardedActions = new Dictionary<int, Action>();
                adClosedActions = new Dictionary<int, Action>();
                
                // 注册android回调方法
                AndroidBridge.Instance.Init();
                RewardedAd.SetupAds(this);
            }
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);  // 可选，保证切换场景时不被销毁
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Each of these six calls only forwards to AndroidBridge, which does nothing until Init
        /// has found an Android activity.
        /// </summary>
        public void LoadRewardedVideoAd(int viewId)
        {
            AndroidBridge.Instance.LoadRewardedVideoAd(viewId);
        }

        public void ShowRewardedVideoAd(int viewId)
        {
            AndroidBridge.Instance.ShowRewardedVideoAd(viewId);
        }

        public bool IsRewardedVideoAdLoaded(int viewId)
        {
            return AndroidBridge.Instance.IsRewardedVideoAdLoaded(viewId);
        }

        public void LoadInterstitialAd()
        {
            AndroidBridge.Instance.LoadInterstitialAd();
        }
        /// <summary>
        /// 显示插屏广告。
        /// </summary>
        public void ShowInterstitialAd()
        {
            AndroidBridge.Instance.ShowInterstitialAd();
        }
        /// <summary>
        /// 是否加载插屏广告。
        /// </summary>
        public bool IsInterstitialAdLoaded()
        {
            return AndroidBridge.Instance.IsInterstitialAdLoaded();
        }

        public void OnAdLoaded(string viewIdString)
        {
            // int.Parse throws FormatException for text such as "abc"; "3" becomes 3 and selects
            // the action registered for id 3.
            int viewId = int.Parse(viewIdString);
            // An id with no registered action gives null, and the ?. below turns that into a no-op
            // rather than an exception.
            Action cb = this.adLoadedActions.ContainsKey(viewId) ? this.adLoadedActions[viewId] : null;
            cb?.Invoke();
        }

        public void OnAdRewarded(string viewIdString)
        {
            int viewId = int.Parse(viewIdString);
            Action cb = this.adRewardedActions.ContainsKey(viewId) ? this.adRewardedActions[viewId] : null;
            cb?.Invoke();
        }

        public void OnAdClosed(string viewIdString)
        {
            int viewId = int.Parse(viewIdString);
            Action cb = this.adClosedActions.ContainsKey(viewId) ? this.adClosedActions[viewId] : null;
            cb?.Invoke();
        }

        public void RegisterAdLoaded(int viewId, Action callback)
        {
            // Indexer assignment adds or overwrites; a null callback is stored and later skipped
            // by ?.Invoke.
            this.adLoadedActions[viewId] = callback;
        }

        public void RegisterAdRewarded(int viewId, Action callback)
        {
            this.adRewardedActions[viewId] = callback;
        }

        public void RegisterAdClosed(int viewId, Action callback)
        {
            this.adClosedActions[viewId] = callback;
        }
    }
}
