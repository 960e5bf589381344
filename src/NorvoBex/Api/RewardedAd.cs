/*
 * Keeps one RewardedAd per AdViewId value in a static table that SetupAds fills once from a
 * YZAdBridge. Each instance registers loaded, rewarded and closed callbacks with that bridge for
 * its id. It relays them to its public Action properties, which consumers join with += after
 * GetRewardedAd. Load, show and readiness checks go through YZAdBridge.Instance instead of the
 * bridge passed to setup.
 */
using System;
using System.Collections.Generic;
using NorvoBex.Platforms;

namespace NorvoBex.Api
{
    public class RewardedAd
    {
        public Action OnVideoLoaded { get; set; }
        public Action OnVideoRewarded { get; set; }
        public Action OnVideoClosed { get; set; }
        public int ViewId { get; private set; }
        public static Dictionary<int, RewardedAd> adConfig;
        private static bool hasSetup;


        public static void SetupAds(YZAdBridge adBridge)
        {
            // Later calls are ignored, including ones passing a different bridge.
            if (hasSetup)
            {
                return;
            }

            hasSetup = true;
            adConfig = new Dictionary<int, RewardedAd>();
            // Each enum value becomes an int key. Two AdViewId names sharing one value would make
            // Add throw.
            foreach (int viewId in Enum.GetValues(typeof(AdViewId)))
            {
                adConfig.Add(viewId, new RewardedAd(viewId, adBridge));
            }
        }

        private RewardedAd(int viewId, YZAdBridge adBridge)
        {
            this.ViewId = viewId;
            RegisterCallbacks(adBridge);
        }


        private void RegisterCallbacks(YZAdBridge adBridge)
        {
            adBridge.RegisterAdLoaded(ViewId, () =>
            {
                OnVideoLoaded?.Invoke();
            });

            adBridge.RegisterAdRewarded(ViewId, () =>
            {
                OnVideoRewarded?.Invoke();
            });
            adBridge.RegisterAdClosed(ViewId, () =>
            {
                OnVideoClosed?.Invoke();
                // After each close, a new ad is requested for the same id, so the slot reloads
                // with no action from the caller.
                LoadAd();
            });
        }

        public static RewardedAd GetRewardedAd(AdViewId adViewId)
        {
            // SetupAds must have run first, since adConfig is null until then. An id missing from
            // the table yields null.
            if (adConfig.TryGetValue((int)adViewId, out var rewardedAd))
            {
                return rewardedAd;
            }

            return null;
        }


        public void LoadAd()
        {
            YZAdBridge.Instance.LoadRewardedVideoAd(ViewId);
        }

        public bool IsLoaded()
        {
            return YZAdBridge.Instance.IsRewardedVideoAdLoaded(ViewId);
        }

        public void ShowAd()
        {
            YZAdBridge.Instance.ShowRewardedVideoAd(ViewId);
        }
    }
}
