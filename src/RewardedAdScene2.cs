/*
 * Minimal test screen for the Place2_BuffRecruit rewarded ad: Start fetches the ad object, and the
 * public handlers load it, show a reward tip or return to the first ad scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using NorvoBex.Api;

public class RewardedAdScene2 : MonoBehaviour
{
    [SerializeField] public Text tips;
    private RewardedAd rewardAd;

    public void Start()
    {
        //GetRewardedAd返回null代表RewardedAd广告未初始化
        rewardAd = RewardedAd.GetRewardedAd(AdViewId.Place2_BuffRecruit);
    }

    /// <summary>
    /// LoadVideo按键
    /// </summary>
    public void LoadViedeoAd()
    {
        // Skips the load when Start found no ad object for this spot.
        if (rewardAd == null)
        {
            return;
        }

        rewardAd.LoadAd();
    }

    public void OnReward()
    {
        YZTipManager.Instance.ShowTip(tips, "You get your reward for the video ad2");
    }

    /// <summary>
    /// 返回按键
    /// </summary>
    public void OnBackClick()
    {
        SceneManager.LoadScene("RewardedAdScene1");
    }
}
