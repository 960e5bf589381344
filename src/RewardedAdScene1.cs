/*
 * Drives a test screen for the Place1_BuffDraft rewarded ad with load, show and scene-switch
 * buttons. Start fetches the ad object, wires the buttons and then the ad events. The show button
 * is enabled only while the ad reports loaded. A reward is shown as a tip only when the close
 * event follows a rewarded event, and OnDestroy removes every listener the component added.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using NorvoBex.Api;
using NorvoBex.Platforms;

public class RewardedAdScene1 : MonoBehaviour
{
    [SerializeField] public Button loadVideoAdBtn;
    [SerializeField] public Button showVideoAdBtn;
    [SerializeField] public Button nextSceneBtn;
    [SerializeField] public Button backBtn;
    [SerializeField] public Text tips;

    /// <summary>
    /// Null when GetRewardedAd has nothing for this spot; every use below checks for that.
    /// </summary>
    private RewardedAd rewardAd;
    private bool isAdLoaded;
    /// <summary>
    /// Set by OnVideoRewarded and cleared by OnVideoClosed, so the reward tip needs both events in
    /// that order.
    /// </summary>
    private bool isVideoRewarded;

    void Start()
    {
        // GetRewardedAd 返回 null 代表 RewardedAd 广告未初始化
        rewardAd = RewardedAd.GetRewardedAd(AdViewId.Place1_BuffDraft);
        initButton();
        initRewardAd();
    }

    void initButton()
    {
        loadVideoAdBtn.onClick.AddListener(LoadVideoAd);
        showVideoAdBtn.onClick.AddListener(ShowVideoAd);
        nextSceneBtn.onClick.AddListener(ClickNextScene);
        backBtn.onClick.AddListener(ClickBackButton);
    }

    void initRewardAd()
    {
        if (rewardAd == null)
        {
            return;
        }
        rewardAd.OnVideoLoaded += OnVideoLoaded;
        rewardAd.OnVideoRewarded += OnVideoRewarded;
        rewardAd.OnVideoClosed += OnVideoClosed;
        UpdateAdBtnStatus();
    }

    void UpdateAdBtnStatus()
    {
        // A null ad yields false, which disables the show button instead of throwing.
        isAdLoaded = !Equals(rewardAd, null) && rewardAd.IsLoaded();
        showVideoAdBtn.interactable = isAdLoaded;
    }
    
    /// <summary>
    /// Unhooking the ad events here stops an ad object that outlives this scene from calling back
    /// into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        loadVideoAdBtn.onClick.RemoveListener(LoadVideoAd);
        showVideoAdBtn.onClick.RemoveListener(ShowVideoAd);
        nextSceneBtn.onClick.RemoveListener(ClickNextScene);
        backBtn.onClick.RemoveListener(ClickBackButton);
        if (rewardAd != null)
        {
            rewardAd.OnVideoLoaded -= OnVideoLoaded;
            rewardAd.OnVideoRewarded -= OnVideoRewarded;
            rewardAd.OnVideoClosed -= OnVideoClosed;
        }
    }

    void LoadVideoAd()
    {
        // Without an ad object nothing is loaded, and ShowVideoAd shows the no-video tip.
        rewardAd?.LoadAd();
    }

    void ShowVideoAd()
    {
        if (rewardAd != null && rewardAd.IsLoaded())
        {
            rewardAd.ShowAd();
        } else
        {
            YZTipManager.Instance.ShowTip(tips, "No Video Ad");
        }
    }

    public void ClickNextScene()
    {
        SceneManager.LoadScene("RewardedAdScene2");
    }

    public void ClickBackButton()
    {
        SceneManager.LoadScene("InterstitialAdScene");
    }
    
    public void OnVideoLoaded()
    {
        UpdateAdBtnStatus();
        CommonUtil.PrintLog("unity OnVideoLoaded id:" + 1 + " isAdLoaded:" + isAdLoaded.ToString());
    }
    
    private void OnVideoRewarded()
    {
        isVideoRewarded = true;
        CommonUtil.PrintLog("unity OnVideoRewarded id:" + 1 + " isAdLoaded:" + isAdLoaded.ToString());
    }

    private void OnVideoClosed()
    {
        CommonUtil.PrintLog("unity OnVideoClosed id:" + 1 + " isAdLoaded:" + isAdLoaded.ToString());
        if (isVideoRewarded)
        {
            // Cleared before the tip, so a later close with no new reward shows nothing.
            isVideoRewarded = false;
            YZTipManager.Instance.ShowTip(tips, "You get your reward for the video ad");
        }
        UpdateAdBtnStatus();
    }
}
