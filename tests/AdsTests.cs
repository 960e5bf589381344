/*
 * Checks the ad, analytics and settings calls of the ad layer by driving Unity's simulated player
 * loop, scene manager and platform setting. Each test starts from Fresh, which clears the player
 * loop and resets by reflection the static state the ad classes keep between calls: the bridge
 * instance, the setup and init flags, and which videos and interstitial count as loaded. Because
 * that state is static, these tests depend on the assembly running tests one at a time. Every
 * Unity log line is gathered in log; BridgeLog keeps the lines the Android bridge writes for each
 * call it passes on. Dispose unhooks the log, restores the Android platform and resets again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.midavan.sdk.adbridge;
using FusionAd;
using NorvoBex.Api;
using NorvoBex.Platforms;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : IDisposable
{
    /// <summary>
    /// Text of each log message in arrival order; xUnit builds a new instance per test, so each
    /// test's log starts empty.
    /// </summary>
    readonly List<string> log = new List<string>();

    public AdsTests()
    {
        Fresh();
        // Subscribed after Fresh, so only what the test itself causes is captured.
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        // Some tests switch the platform away from Android; restoring it keeps the next test on
        // the path where calls reach the bridge.
        Application.platform = RuntimePlatform.Android;
        Fresh();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        log.Add(condition);
    }

    List<string> BridgeLog()
    {
        return log.Where(l => l.StartsWith("UnityAndroidBridge")).ToList();
    }

    /// <summary>
    /// As at a process start: no objects, the ads not yet set up, the Java side empty.
    /// </summary>
    static void Fresh()
    {
        PlayerLoop.Reset();
        // Each of these static fields outlives a single test, so they go back to their start
        // values here.
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(AndroidBridge).GetField("instance", flags).SetValue(null, null);
        typeof(RewardedAd).GetField("hasSetup", flags).SetValue(null, false);
        typeof(YZSDKInitializeHelper).GetField("isInit", flags).SetValue(null, false);
        ((HashSet<int>)typeof(UnityAndroidBridge).GetField("loadedRewarded", flags).GetValue(null)).Clear();
        typeof(UnityAndroidBridge).GetField("interstitialLoaded", flags).SetValue(null, false);
    }

    static GameObject AdBridge()
    {
        var go = new GameObject("YZAdBridge");
        // Adding the component runs its Awake, which the first test checks sets up one rewarded ad
        // per AdViewId value.
        go.AddComponent<YZAdBridge>();
        return go;
    }

    static void Click(Button button)
    {
        // Goes through Button's own click handling, so unlike onClick.Invoke it does nothing while
        // the button is not interactable.
        button.OnPointerClick(new PointerEventData());
    }

    [Fact]
    public void BridgeAwakeSetsUpARewardedAdForEverySpot()
    {
        AdBridge();
        var ids = Enum.GetValues(typeof(AdViewId)).Cast<AdViewId>().ToList();
        // The config keys, sorted, must equal the enum's int values exactly: no spot missing and
        // none extra.
        Assert.Equal(ids.Select(id => (int)id), RewardedAd.adConfig.Keys.OrderBy(k => k));
        Assert.All(ids, id => Assert.Equal((int)id, RewardedAd.GetRewardedAd(id).ViewId));
    }

    [Fact]
    public void SpotLoadsShowsRewardsThenClosesAndReloads()
    {
        AdBridge();
        var ad = RewardedAd.GetRewardedAd(AdViewId.Place3_BuffMerge);
        var events = new List<string>();
        RewardedAd.GetRewardedAd(AdViewId.Place4_BuffSpeed).OnVideoLoaded += () => events.Add("other loaded");
        ad.OnVideoLoaded += () => events.Add("loaded");
        ad.OnVideoRewarded += () => events.Add("rewarded");
        ad.OnVideoClosed += () => events.Add("closed, loaded " + ad.IsLoaded());
        ad.ShowAd();
        // Showing an ad that was never loaded raises no event at all.
        Assert.Empty(events);
        ad.LoadAd();
        Assert.True(ad.IsLoaded());
        ad.ShowAd();
        // LoadAd raises loaded; ShowAd then raises rewarded and closed, by which time the ad no
        // longer counts as loaded, and it reloads itself, raising loaded again. The other spot's
        // handler never runs, so one spot's events stay with that spot.
        Assert.Equal(new[] { "loaded", "rewarded", "closed, loaded False", "loaded" }, events);
        Assert.True(ad.IsLoaded());
    }

    [Fact]
    public void ControllerRewardsItsSpotsFollowsTheBridgeAndLoadsEverySpot()
    {
        AdBridge();
        var controller = new GameObject("ads").AddComponent<MidavanAdsController>();
        controller.RefreshAdState8();
        // Before any frame the controller has no ad for spot 8 yet, so refreshing only logs that
        // it is null.
        Assert.Contains("rewardAd_8 is null", log);
        // One 0.1 s frame lets the controller start, after which all four spots it follows are
        // loaded.
        PlayerLoop.Frame(0.1f);
        Assert.True(controller.isAdLoaded_1 && controller.isAdLoaded_6 && controller.isAdLoaded_7 && controller.isAdLoaded_8);
        Assert.Contains("回调添加6", log);

        var rewards = new List<int>();
        controller.onRewarded_1 = () => rewards.Add(1);
        controller.onRewarded_6 = () => rewards.Add(6);
        controller.onRewarded_7 = () => rewards.Add(7);
        controller.onRewarded_8 = () => rewards.Add(8);
        var loadedOnClose = new List<bool>();
        RewardedAd.GetRewardedAd(AdViewId.Place1_BuffDraft).OnVideoClosed += () => loadedOnClose.Add(controller.isAdLoaded_1);
        // Every spot is loaded and played, including ones the controller pays nothing for.
        foreach (AdViewId id in Enum.GetValues(typeof(AdViewId)))
        {
            controller.LoadRewardAd(id);
            Assert.True(RewardedAd.GetRewardedAd(id).IsLoaded());
            controller.PlayRewardAd(id);
        }
        // Only spots 1, 6, 7 and 8 reach the controller's callbacks, once each, in enum order.
        Assert.Equal(new[] { 1, 6, 7, 8 }, rewards);
        // When spot 1 closes the controller's flag is already false; the reload at close sets it
        // true again.
        Assert.Equal(new[] { false }, loadedOnClose);
        Assert.True(controller.isAdLoaded_1);
        Assert.Contains("C# call isRewarded_8 action", log);
    }

    [Fact]
    public void ADuplicateControllerBroughtByASceneLoadAddsNoHandlers()
    {
        // The scene holds the bridge and the controller on one object, which the controller keeps.
        var controller = AdBridge().AddComponent<MidavanAdsController>();
        PlayerLoop.Frame(0.1f);
        // Loading a scene brings a second bridge and controller, as a scene that holds them would.
        SceneManager.LoadScene("RewardedAdScene1");
        var duplicate = AdBridge().AddComponent<MidavanAdsController>();
        PlayerLoop.Frame(0.1f);
        // Unity's == reports a destroyed object as null, whereas Assert.Null would see the live C#
        // reference, so the duplicate was destroyed on its first frame.
        Assert.True(duplicate == null);
        Assert.Same(controller, MidavanAdsController.Instance);

        int rewards = 0;
        controller.onRewarded_1 = () => rewards++;
        controller.PlayRewardAd(AdViewId.Place1_BuffDraft);
        Assert.Equal(1, rewards);
        // The handler was added once, so a single play logs one add and one reward.
        Assert.Single(log, l => l == "回调添加1");
        Assert.Single(log, l => l == "C# call isRewarded_1 action");
    }

    [Fact]
    public void ButtonIsInteractableOnceItsVideoLoadsAndRewardsAfterClose()
    {
        AdBridge();
        var go = new GameObject("button");
        var button = go.AddComponent<Button>();
        var adButton = go.AddComponent<RewardVideoAdButton>();
        adButton.adViewId = AdViewId.Place9_FreeTower;
        var onRewarded = new UnityEvent();
        // onRewarded is a private field normally filled in the editor, so the test sets it by
        // reflection.
        typeof(RewardVideoAdButton).GetField("onRewarded", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(adButton, onRewarded);
        int rewards = 0;
        onRewarded.AddListener(() => rewards++);
        // After its first frame the button follows its video: not loaded yet, so not interactable.
        PlayerLoop.Frame(0.1f);
        Assert.False(button.interactable);

        adButton.LoadAd();
        Assert.True(button.interactable);
        Click(button);
        Assert.Equal(1, rewards);
        // The video reloads itself at close, so the button is usable again straight after the
        // reward.
        Assert.True(button.interactable);
    }

    static RewardedAdScene1 BuildScene1()
    {
        var scene = new GameObject("scene1").AddComponent<RewardedAdScene1>();
        // The buttons and text are set before the first frame so the scene's start-up wires them.
        scene.loadVideoAdBtn = new GameObject("load").AddComponent<Button>();
        scene.showVideoAdBtn = new GameObject("show").AddComponent<Button>();
        scene.nextSceneBtn = new GameObject("next").AddComponent<Button>();
        scene.backBtn = new GameObject("back").AddComponent<Button>();
        scene.tips = new GameObject("tips").AddComponent<Text>();
        PlayerLoop.Frame(0.1f);
        return scene;
    }

    [Fact]
    public void Scene1LoadsAndShowsTheVideoWithItsTipsAndOpensTheOtherScenes()
    {
        AdBridge();
        new GameObject("tipManager").AddComponent<YZTipManager>();
        var scene = BuildScene1();
        Assert.False(scene.showVideoAdBtn.interactable);
        // Invoke skips the interactable check, which reaches the no-video branch and its tip.
        scene.showVideoAdBtn.onClick.Invoke();
        Assert.Equal("No Video Ad", scene.tips.text);

        Click(scene.loadVideoAdBtn);
        Assert.True(scene.showVideoAdBtn.interactable);
        Click(scene.showVideoAdBtn);
        Assert.Equal("You get your reward for the video ad", scene.tips.text);

        Click(scene.nextSceneBtn);
        Assert.Equal("RewardedAdScene2", SceneManager.GetActiveScene().name);
        // The bridge is kept across the load, so a video still pays out in the next scene.
        var next = BuildScene1();
        Click(next.showVideoAdBtn);
        Assert.Equal("You get your reward for the video ad", next.tips.text);
        Click(next.backBtn);
        Assert.Equal("InterstitialAdScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Scene2LoadsItsSpotOnceStartedAndGoesBack()
    {
        AdBridge();
        var scene = new GameObject("scene2").AddComponent<RewardedAdScene2>();
        var ad = RewardedAd.GetRewardedAd(AdViewId.Place2_BuffRecruit);
        // Before its first frame the scene's load does nothing; after it, the same call loads spot
        // 2.
        scene.LoadViedeoAd();
        Assert.False(ad.IsLoaded());
        PlayerLoop.Frame(0.1f);
        scene.LoadViedeoAd();
        Assert.True(ad.IsLoaded());
        scene.OnBackClick();
        Assert.Equal("RewardedAdScene1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void InterstitialLoadsAndShows()
    {
        AdBridge();
        Assert.False(InterstitialAd.IsAdLoaded());
        InterstitialAd.LoadAd();
        Assert.True(InterstitialAd.IsAdLoaded());
        InterstitialAd.ShowAd();
        // Showing the interstitial uses it up.
        Assert.False(InterstitialAd.IsAdLoaded());
    }

    [Fact]
    public void LaunchIsLoggedOnceAndEventsSettingsAndLogsReachTheBridge()
    {
        AdBridge();
        YZSDKInitializeHelper.Initialize();
        // A second Initialize logs no second launch: the expected list holds logLaunch once.
        YZSDKInitializeHelper.Initialize();
        LogUtil.LogEvent("battle", "win", "level 3");
        LogUtil.LogRealtimeEvent("shop", "buy", "crystal");
        CommonUtil.SetDebugMode(true, "TD");
        CommonUtil.SetFbTestDevice("fb-device");
        CommonUtil.SetAdmobTestDevice("admob-device");
        CommonUtil.PrintLog("hello");
        // Each call is forwarded in order with its arguments joined by spaces, a bool written as
        // True.
        Assert.Equal(new[]
        {
            "UnityAndroidBridge logLaunch",
            "UnityAndroidBridge sendEvent battle win level 3",
            "UnityAndroidBridge sendRealTimeEvent shop buy crystal",
            "UnityAndroidBridge setSDKDebugMode True TD",
            "UnityAndroidBridge setFBTestDevice fb-device",
            "UnityAndroidBridge setAdmobTestDevice admob-device",
            "UnityAndroidBridge logMsg hello",
        }, BridgeLog());
    }

    [Fact]
    public void EveryCallDoesNothingOffAndroid()
    {
        // Set before the bridge is made, so every later call sees a non-Android platform.
        Application.platform = RuntimePlatform.LinuxPlayer;
        AdBridge();
        var ad = RewardedAd.GetRewardedAd(AdViewId.Place1_BuffDraft);
        int callbacks = 0;
        ad.OnVideoLoaded += () => callbacks++;
        ad.OnVideoClosed += () => callbacks++;
        ad.LoadAd();
        ad.ShowAd();
        InterstitialAd.LoadAd();
        YZSDKInitializeHelper.Initialize();
        LogUtil.LogEvent("battle", "win", "level 3");
        LogUtil.LogRealtimeEvent("shop", "buy", "crystal");
        CommonUtil.SetDebugMode(true, "TD");
        CommonUtil.SetFbTestDevice("fb-device");
        CommonUtil.SetAdmobTestDevice("admob-device");
        CommonUtil.PrintLog("hello");
        Assert.False(ad.IsLoaded());
        Assert.False(InterstitialAd.IsAdLoaded());
        Assert.Equal(0, callbacks);
        // Off Android nothing loads, no callback runs and no line reaches the bridge.
        Assert.Empty(BridgeLog());
    }
}
