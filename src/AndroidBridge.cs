/*
 * Wraps static calls on a Java bridge class so C# can load, show and query rewarded and
 * interstitial ads, log events and set SDK debug options on Android. Init must run first. It looks
 * up the Java class and reads the current activity through UnityPlayer, and every other method
 * passes that activity as its first argument. Off Android, or before Init, the activity stays
 * null. In that case each action returns without doing anything and each query returns false. A
 * single lazily created instance holds the two Java handles for the whole app.
 */
using UnityEngine;

/// <summary>
/// Plain C# class, not a MonoBehaviour, so it lives outside any scene and is reached only through
/// Instance.
/// </summary>
public class AndroidBridge
{
    private static AndroidBridge instance;
    /// <summary>
    /// Both handles are filled by Init; the activity is read once, from
    /// UnityPlayer.currentActivity, and reused for every later call.
    /// </summary>
    AndroidJavaClass androidBridgeClass;
    AndroidJavaObject activity;

    // 获取 AndroidBridge 的单例实例
    public static AndroidBridge Instance
    {
        // Created on first access with no Java handles; callers still need Init before any call
        // has an effect.
        get
        {
            if (instance == null)
            {
                instance = new AndroidBridge();
            }
            return instance;
        }
    }

    public void Init()
    {
        // On other platforms, including the editor, both handles stay null and every call below is
        // a no-op.
        if (Application.platform == RuntimePlatform.Android)
        {
            androidBridgeClass = new AndroidJavaClass("com.midavan.sdk.adbridge.UnityAndroidBridge");
            AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (unityPlayerClass != null)
            {
                activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
    }

    /// <summary>
    /// 加载视频广告。
    /// </summary>
    /// <param name="viewId">广告ID。</param>
    public void LoadRewardedVideoAd(int viewId)
    {
        // The activity is checked first because it is null whenever Init did not run on Android;
        // the ?. then covers a null class handle.
        if (activity == null)
        {
            return;
        }
        androidBridgeClass?.CallStatic("loadRewardedVideoAd", activity, viewId);
    }

    /// <summary>
    /// 显示视频广告。
    /// </summary>
    /// <param name="viewId">广告ID。</param>
    public void ShowRewardedVideoAd(int viewId)
    {
        if (activity == null)
        {
            return;
        }
        androidBridgeClass?.CallStatic("showRewardedVideoAd", activity, viewId);
    }

    /// <summary>
    /// 是否加载视频广告。
    /// </summary>
    /// <param name="viewId">广告ID。</param>
    public bool IsRewardedVideoAdLoaded(int viewId)
    {
        if (activity == null)
        {
            return false;
        }
        // The && short-circuits, so a missing class handle gives false without a Java call;
        // otherwise the Java method's boolean is returned as is.
        return androidBridgeClass != null && androidBridgeClass.CallStatic<bool>("isRewardedVideoAdLoaded", activity, viewId);
    }

    /// <summary>
    /// 加载插屏广告。
    /// </summary>
    public void LoadInterstitialAd()
    {
        if (activity == null)
        {
            return;
        }
        androidBridgeClass?.CallStatic("loadInterstitialAd", activity);
    }
    /// <summary>
    /// 显示插屏广告。
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (activity == null)
        {
            return;
        }
        androidBridgeClass?.CallStatic("showInterstitialAd", activity);
    }
    /// <summary>
    /// 是否加载插屏广告。
    /// </summary>
    public bool IsInterstitialAdLoaded()
    {
        if (activity == null)
        {
            return false;
        }
        return androidBridgeClass != null && androidBridgeClass.CallStatic<bool>("isInterstitialAdLoaded", activity);
    }

    /// <summary>
    /// 打点Launch事件。
    /// </summary>
    public void LogLaunch()
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            androidBridgeClass.CallStatic("logLaunch", activity);
        }
    }

    /// <summary>
    /// 打点普通事件。
    /// </summary>
    public void SendEvent(string category, string action, string label)
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            // The three strings are passed straight through to the Java sendEvent method in this
            // order; nothing here checks them for null or empty values.
            androidBridgeClass.CallStatic("sendEvent", activity, category, action, label);
        }
    }

    /// <summary>
    /// 打点实时事件。
    /// </summary>
    public void SendRealTimeEvent(string category, string action, string label)
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            androidBridgeClass.CallStatic("sendRealTimeEvent", activity, category, action, label);
        }
    }

    /// <summary>
    /// 本地打印日志。
    /// </summary>
    public void PrintLog(string msg)
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            androidBridgeClass.CallStatic("logMsg", activity, msg);
        }
    }

    /// <summary>
    /// 设置SDK调试模式。
    /// </summary>
    /// <param name="isModeEnable">是否开启。</param>
    /// <param name="logTag">Log日志TAG。</param>
    public void SetDebugMode(bool isModeEnable, string logTag)
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            // The flag is marshalled as a Java boolean and logTag as a string; the call only
            // reaches Java once Init has found the activity.
            androidBridgeClass.CallStatic("setSDKDebugMode", activity, isModeEnable, logTag);
        }
    }

    /// <summary>
    /// 设置FB测试设备。
    /// </summary>
    /// <param name="testDevice">FBTestDeviceID。</param>
    public void SetFBTestDevice(string testDevice)
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            androidBridgeClass.CallStatic("setFBTestDevice", activity, testDevice);
        }
    }

    /// <summary>
    /// 设置Admob测试设备。
    /// </summary>
    /// <param name="testDevice">AdmobTestDeviceID。</param>
    public void SetAdmobTestDevice(string testDevice)
    {
        if (activity == null)
        {
            return;
        }
        if (androidBridgeClass != null)
        {
            androidBridgeClass.CallStatic("setAdmobTestDevice", activity, testDevice);
        }
    }

}
