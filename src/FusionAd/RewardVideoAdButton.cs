/*
 * Ties a Unity Button to one rewarded video slot. Awake hooks the click, and Start looks up the
 * shared RewardedAd for adViewId and subscribes to its loaded, rewarded and closed callbacks. The
 * button is interactable only while the slot reports a loaded ad. A reward granted during playback
 * is held in isRewarded and raised as onRewarded only when the video closes, and the button state
 * is then refreshed. OnDestroy removes the subscriptions from the shared ad object.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using NorvoBex.Api;

namespace FusionAd
{
    public class RewardVideoAdButton : MonoBehaviour
    {
        [SerializeField]
        public AdViewId adViewId;


        [SerializeField]
        private UnityEvent onClicked;

        [SerializeField]
        private UnityEvent onRewarded;

        private RewardedAd rewardAd;

        private bool isRewarded;
        private bool isAdLoaded = false;


        Button button;


        void Awake()
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(OnButtonClick);
        }

        void Start()
        {
            // Start runs after Awake, so button is already set when InitButtonState uses it. If
            // the id is not in the table, rewardAd is null and the button keeps its editor-set
            // interactability.
            rewardAd = RewardedAd.GetRewardedAd(adViewId);
            InitButtonState();
        }


        private void OnDestroy()
        {
            if (rewardAd != null)
            {
                // The RewardedAd comes from a static table and outlives this component. Without
                // removing these handlers it would keep calling into a destroyed object.
                rewardAd.OnVideoLoaded -= OnVideoLoaded;
                rewardAd.OnVideoRewarded -= OnVideoReward;
                rewardAd.OnVideoClosed -= OnVideoClosed;
            }
        }

        private void InitButtonState()
        {
            if (rewardAd == null)
            {
                return;
            }

            rewardAd.OnVideoLoaded += OnVideoLoaded;
            rewardAd.OnVideoRewarded += OnVideoReward;
            rewardAd.OnVideoClosed += OnVideoClosed;

            RefreshAdState();
        }

        private void RefreshAdState()
        {
            if (rewardAd != null)
            {
                isAdLoaded =  rewardAd.IsLoaded();
            }
            // When rewardAd is null, the previous isAdLoaded value, false by default, decides
            // interactability.
            button.interactable = isAdLoaded;
        }

        public void LoadAd()
        {
            rewardAd?.LoadAd();
        }

        public void OnButtonClick()
        {
            if (rewardAd != null && rewardAd.IsLoaded())
            {
                rewardAd.ShowAd();
            }

            // onClicked fires on every click, whether or not an ad was shown.
            onClicked?.Invoke();
        }

        void OnVideoLoaded()
        {
            CommonUtil.PrintLog("unity OnVideoLoaded id:" + adViewId);
            if (rewardAd != null)
            {
                isAdLoaded = rewardAd.IsLoaded();
                RefreshAdState();
            }
        }

        void OnVideoReward()
        {
            // This only flags the reward; onRewarded is raised later, in OnVideoClosed.
            isRewarded = true;
            CommonUtil.PrintLog("unity OnVideoReward id:" + adViewId);
        }

        void OnVideoClosed()
        {
            CommonUtil.PrintLog("unity OnVideoClosed id:" + adViewId);
            // The flag is cleared before invoking, so a later close without a reward does not fire
            // onRewarded again.
            if (isRewarded)
            {
                isRewarded = false;
                onRewarded?.Invoke();
            }

            RefreshAdState();
        }
    }
}
