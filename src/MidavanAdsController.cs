/*
 * Keeps one rewarded-ad object per game spot and turns the ad SDK's events into game rewards. On
 * PlatformType.Midavan, Start fetches all nine ad objects, subscribes handlers for spots 1, 6, 7
 * and 8, and starts loading those four; on any other channel every ad field stays null. For each
 * wired spot a reward is a two-step handshake: the rewarded event only sets a flag, and the closed
 * event then runs the spot's onRewarded action once and clears the flag. The isAdLoaded fields are
 * a cached copy of IsLoaded, refreshed at setup, when a video loads and when it closes.
 */
using System;
using UnityEngine;
using NorvoBex.Api;
using NorvoBex.Platforms;

public class MidavanAdsController : MonoBehaviour
{
    /// <summary>
    /// Set by the first controller's Awake; later copies destroy themselves, so this points at the
    /// first controller to wake.
    /// </summary>
    public static MidavanAdsController Instance;

    RewardedAd rewardAd_1;
    /// <summary>
    /// Cached load state for spot 1; code that reads it instead of asking the ad object sees only
    /// the value from the last RefreshAdState1.
    /// </summary>
    public bool isAdLoaded_1 = false;
    /// <summary>
    /// Action the game assigns before playing spot 1; it runs when a rewarded view closes, not when
    /// the reward event arrives.
    /// </summary>
    public Action onRewarded_1 = null;
    /// <summary>
    /// Set by OnVideoReward1 and consumed by OnVideoClosed1, carrying the reward from one SDK event
    /// to the next.
    /// </summary>
    bool isRewarded_1 = false;

    RewardedAd rewardAd_2;
    public bool isAdLoaded_2 = false;

    RewardedAd rewardAd_3;
    public bool isAdLoaded_3 = false;

    RewardedAd rewardAd_4;
    public bool isAdLoaded_4 = false;

    RewardedAd rewardAd_5;
    public bool isAdLoaded_5 = false;

    RewardedAd rewardAd_6;
    public bool isAdLoaded_6 = false;
    public Action onRewarded_6 = null;
    bool isRewarded_6 = false;

    RewardedAd rewardAd_7;
    public bool isAdLoaded_7 = false;
    public Action onRewarded_7 = null;
    bool isRewarded_7 = false;

    RewardedAd rewardAd_8;
    public bool isAdLoaded_8 = false;
    public Action onRewarded_8 = null;
    bool isRewarded_8 = false;

    RewardedAd rewardAd_9;
    public bool isAdLoaded_9 = false;

    void Awake()
    {
        // The first controller becomes the shared instance and survives scene loads; a controller
        // from a reloaded scene removes its own game object.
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
    void Start()
    {
        // Ads are only set up for the Midavan channel; otherwise every field stays null.
        if (Setting.Channeltype == PlatformType.Midavan)
        {
            rewardAd_1 = RewardedAd.GetRewardedAd(AdViewId.Place1_BuffDraft);
            rewardAd_2 = RewardedAd.GetRewardedAd(AdViewId.Place2_BuffRecruit);
            rewardAd_3 = RewardedAd.GetRewardedAd(AdViewId.Place3_BuffMerge);
            rewardAd_4 = RewardedAd.GetRewardedAd(AdViewId.Place4_BuffSpeed);
            rewardAd_5 = RewardedAd.GetRewardedAd(AdViewId.Place5_BuffGold);
            rewardAd_6 = RewardedAd.GetRewardedAd(AdViewId.Place6_FreeCrystal);
            rewardAd_7 = RewardedAd.GetRewardedAd(AdViewId.Place7_Ufo);
            rewardAd_8 = RewardedAd.GetRewardedAd(AdViewId.Place8_OfflineGold);
            rewardAd_9 = RewardedAd.GetRewardedAd(AdViewId.Place9_FreeTower);

            // Handlers are subscribed before the load calls below, so a load that finishes at once
            // still reaches the OnVideoLoaded handlers.
            InitButtonState1();
            InitButtonState6();
            InitButtonState7();
            InitButtonState8();

            // Only these four spots are preloaded here; spots 2 to 5 and 9 load only when
            // LoadRewardAd is called for them.
            LoadRewardAd(AdViewId.Place1_BuffDraft);
            LoadRewardAd(AdViewId.Place6_FreeCrystal);
            LoadRewardAd(AdViewId.Place7_Ufo);
            LoadRewardAd(AdViewId.Place8_OfflineGold);
        }
    }
    void Update()
    {
    }

    /// <summary>
    /// Maps the spot id to its ad object and starts a load; ids outside the nine cases fall through
    /// the switch and do nothing.
    /// </summary>
    public void LoadRewardAd(AdViewId adviewid)
    {
        Debug.Log("LoadRewardAd" + adviewid.ToString());

        switch (adviewid)
        {
            case AdViewId.Place1_BuffDraft:
                // Throws if the spot's ad object is null, for example off the Midavan channel.
                rewardAd_1.LoadAd();
                break;
            case AdViewId.Place2_BuffRecruit:
                rewardAd_2.LoadAd();
                break;
            case AdViewId.Place3_BuffMerge:
                rewardAd_3.LoadAd();
                break;
            case AdViewId.Place4_BuffSpeed:
                rewardAd_4.LoadAd();
                break;
            case AdViewId.Place5_BuffGold:
                rewardAd_5.LoadAd();
                break;
            case AdViewId.Place6_FreeCrystal:
                rewardAd_6.LoadAd();
                break;
            case AdViewId.Place7_Ufo:
                rewardAd_7.LoadAd();
                break;
            case AdViewId.Place8_OfflineGold:
                rewardAd_8.LoadAd();
                break;
            case AdViewId.Place9_FreeTower:
                rewardAd_9.LoadAd();
                break;
        }
    }

    /// <summary>
    /// Shows the spot's ad only if it reports loaded; otherwise nothing happens and no load is
    /// started, so callers must load first. As with LoadRewardAd, a null ad object throws here.
    /// </summary>
    public void PlayRewardAd(AdViewId adviewid)
    {
        Debug.Log("PlayRewardAd" + adviewid.ToString());

        switch (adviewid)
        {
            case AdViewId.Place1_BuffDraft:
                if (rewardAd_1.IsLoaded())
                {
                    rewardAd_1.ShowAd();
                }
                break;
            case AdViewId.Place2_BuffRecruit:
                if (rewardAd_2.IsLoaded())
                {
                    rewardAd_2.ShowAd();
                }
                break;
            case AdViewId.Place3_BuffMerge:
                if (rewardAd_3.IsLoaded())
                {
                    rewardAd_3.ShowAd();
                }
                break;
            case AdViewId.Place4_BuffSpeed:
                if (rewardAd_4.IsLoaded())
                {
                    rewardAd_4.ShowAd();
                }
                break;
            case AdViewId.Place5_BuffGold:
                if (rewardAd_5.IsLoaded())
                {
                    rewardAd_5.ShowAd();
                }
                break;
            case AdViewId.Place6_FreeCrystal:
                if (rewardAd_6.IsLoaded())
                {
                    rewardAd_6.ShowAd();
                }
                break;
            case AdViewId.Place7_Ufo:
                if (rewardAd_7.IsLoaded())
                {
                    rewardAd_7.ShowAd();
                }
                break;
            case AdViewId.Place8_OfflineGold:
                if (rewardAd_8.IsLoaded())
                {
                    rewardAd_8.ShowAd();
                }
                break;
            case AdViewId.Place9_FreeTower:
                if (rewardAd_9.IsLoaded())
                {
                    rewardAd_9.ShowAd();
                }
                break;
        }
    }

    /// <summary>
    /// Calling this a second time subscribes the three handlers again; the reward action still runs
    /// once per view, because the first close handler clears isRewarded_1 before the second one
    /// checks it.
    /// </summary>
    public void InitButtonState1()
    {
        if (rewardAd_1 == null)
        {
            return;
        }
        Debug.Log("回调添加1");

        rewardAd_1.OnVideoLoaded += OnVideoLoaded1;
        rewardAd_1.OnVideoRewarded += OnVideoReward1;
        rewardAd_1.OnVideoClosed += OnVideoClosed1;

        // Reads the current state right away, so a video that loaded before the handlers were
        // attached is still reflected in isAdLoaded_1.
        RefreshAdState1();
    }

    public void RefreshAdState1()
    {
        if(rewardAd_1 != null){
            isAdLoaded_1 = rewardAd_1.IsLoaded();
        }else{
            Debug.Log("rewardAd_1 is null");
        }
    }

    public void OnVideoLoaded1()
    {
        Debug.Log("OnVideoLoaded1");

        CommonUtil.PrintLog("unity OnVideoLoaded id:" + 1);
        if (rewardAd_1 != null)
        {
            // Reloading isAdLoaded_1 from IsLoaded, rather than setting it to true, keeps the
            // cache equal to what the ad object itself reports.
            isAdLoaded_1 = rewardAd_1.IsLoaded();
            RefreshAdState1();
        }
    }

    public void OnVideoReward1()
    {
        Debug.Log("OnVideoReward1");
        // No reward is granted here; the flag waits for OnVideoClosed1, so the reward action runs
        // only after the ad closes.
        isRewarded_1 = true;
        CommonUtil.PrintLog("unity OnVideoReward id:" + 1);
    }

    public void OnVideoClosed1()
    {
        Debug.Log("OnVideoClosed1");
        CommonUtil.PrintLog("unity OnVideoClosed id:" + 1);
        // A close with no reward event before it leaves the flag false and runs no action.
        if (isRewarded_1)
        {
            Debug.Log("C# call isRewarded_1 action");
            // Cleared before the action runs, so even a throwing action leaves the flag reset and
            // a later close does not pay again.
            isRewarded_1 = false;
            this.onRewarded_1?.Invoke();
        }
        // Only refreshes the cached state; no new load is started, so the next view needs another
        // LoadRewardAd call for this spot if the ad object no longer reports loaded.
        RefreshAdState1();
    }
    /// <summary>
    /// 免费水晶
    /// </summary>
    public void InitButtonState6()
    {
        if (rewardAd_6 == null)
        {
            return;
        }
        Debug.Log("回调添加6");

        rewardAd_6.OnVideoLoaded += OnVideoLoaded6;
        rewardAd_6.OnVideoRewarded += OnVideoReward6;
        rewardAd_6.OnVideoClosed += OnVideoClosed6;

        RefreshAdState6();
    }

    public void RefreshAdState6()
    {
        if (rewardAd_6 != null)
        {
            isAdLoaded_6 = rewardAd_6.IsLoaded();
        }
        else
        {
            Debug.Log("rewardAd_6 is null");
        }
    }

    public void OnVideoLoaded6()
    {
        Debug.Log("OnVideoLoaded6");

        CommonUtil.PrintLog("unity OnVideoLoaded id:" + 6);
        if (rewardAd_6 != null)
        {
            isAdLoaded_6 = rewardAd_6.IsLoaded();
            RefreshAdState6();
        }
    }

    public void OnVideoReward6()
    {
        Debug.Log("OnVideoReward6");
        isRewarded_6 = true;
        CommonUtil.PrintLog("unity OnVideoReward id:" + 6);
    }

    public void OnVideoClosed6()
    {
        Debug.Log("OnVideoClosed6");
        CommonUtil.PrintLog("unity OnVideoClosed id:" + 6);
        if (isRewarded_6)
        {
            Debug.Log("C# call isRewarded_6 action");
            isRewarded_6 = false;
            // The ?. makes an unset onRewarded_6 a no-op, but the flag is still cleared, so that
            // reward is dropped.
            this.onRewarded_6?.Invoke();
        }
        RefreshAdState6();
    }

    /// <summary>
    /// UFO
    /// </summary>
    public void InitButtonState7()
    {
        if (rewardAd_7 == null)
        {
            return;
        }
        Debug.Log("回调添加7");

        rewardAd_7.OnVideoLoaded += OnVideoLoaded7;
        rewardAd_7.OnVideoRewarded += OnVideoReward7;
        rewardAd_7.OnVideoClosed += OnVideoClosed7;

        RefreshAdState7();
    }

    public void RefreshAdState7()
    {
        if (rewardAd_7 != null)
        {
            isAdLoaded_7 = rewardAd_7.IsLoaded();
        }
        else
        {
            Debug.Log("rewardAd_7 is null");
        }
    }

    public void OnVideoLoaded7()
    {
        Debug.Log("OnVideoLoaded7");

        CommonUtil.PrintLog("unity OnVideoLoaded id:" + 7);
        if (rewardAd_7 != null)
        {
            isAdLoaded_7 = rewardAd_7.IsLoaded();
            RefreshAdState7();
        }
    }

    public void OnVideoReward7()
    {
        Debug.Log("OnVideoReward7");
        isRewarded_7 = true;
        CommonUtil.PrintLog("unity OnVideoReward id:" + 7);
    }

    public void OnVideoClosed7()
    {
        Debug.Log("OnVideoClosed7");
        CommonUtil.PrintLog("unity OnVideoClosed id:" + 7);
        if (isRewarded_7)
        {
            Debug.Log("C# call isRewarded_7 action");
            isRewarded_7 = false;
            this.onRewarded_7?.Invoke();
        }
        RefreshAdState7();
    }

    /// <summary>
    /// 离线奖励
    /// </summary>
    public void InitButtonState8()
    {
        if (rewardAd_8 == null)
        {
            return;
        }
        Debug.Log("回调添加8");

        rewardAd_8.OnVideoLoaded += OnVideoLoaded8;
        rewardAd_8.OnVideoRewarded += OnVideoReward8;
        rewardAd_8.OnVideoClosed += OnVideoClosed8;

        RefreshAdState8();
    }

    public void RefreshAdState8()
    {
        if (rewardAd_8 != null)
        {
            isAdLoaded_8 = rewardAd_8.IsLoaded();
        }
        else
        {
            Debug.Log("rewardAd_8 is null");
        }
    }

    public void OnVideoLoaded8()
    {
        Debug.Log("OnVideoLoaded8");

        CommonUtil.PrintLog("unity OnVideoLoaded id:" + 8);
        if (rewardAd_8 != null)
        {
            isAdLoaded_8 = rewardAd_8.IsLoaded();
            RefreshAdState8();
        }
    }

    public void OnVideoReward8()
    {
        Debug.Log("OnVideoReward8");
        isRewarded_8 = true;
        CommonUtil.PrintLog("unity OnVideoReward id:" + 8);
    }

    public void OnVideoClosed8()
    {
        Debug.Log("OnVideoClosed8");
        CommonUtil.PrintLog("unity OnVideoClosed id:" + 8);
        if (isRewarded_8)
        {
            Debug.Log("C# call isRewarded_8 action");
            isRewarded_8 = false;
            this.onRewarded_8?.Invoke();
        }
        RefreshAdState8();
    }
}
