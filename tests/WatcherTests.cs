/*
 * Tests the MVVM watcher components, each fed a model value through OnModelChanged and checked on
 * the Unity component it targets. Each test instance has its own LuaEnv, used to build Lua tables
 * for list-like models. The constructor resets PlayerLoop and subscribes OnLog, so error messages
 * logged during a test gather in errors; Dispose undoes both. PlayerLoop.Frame and Frames advance
 * frames by a given time step, which is when Start, pending loads, deferred destroys and timed
 * behaviours run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrareRia.Locale;
using DrareRia.MVVM.Watcher;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;
using Xunit;

public class WatcherTests : IDisposable
{
    readonly LuaEnv env = new LuaEnv();
    /// <summary>
    /// Only LogType.Error messages are kept; tests assert on their exact text or count.
    /// </summary>
    readonly List<string> errors = new List<string>();

    public WatcherTests()
    {
        PlayerLoop.Reset();
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        env.Dispose();
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error)
        {
            errors.Add(condition);
        }
    }

    /// <summary>
    /// Adds T to the given object, or else to a new GameObject named after the type, so two
    /// watchers can share one object and target the same component.
    /// </summary>
    static T Add<T>(GameObject go = null) where T : Component
    {
        return (go ?? new GameObject(typeof(T).Name)).AddComponent<T>();
    }

    /// <summary>
    /// Wraps the items in braces and runs them as a Lua chunk, so "'low', 'high'" becomes the list
    /// table {'low', 'high'} and comes back as the chunk's first result.
    /// </summary>
    LuaTable Table(string items)
    {
        return (LuaTable)env.DoString("return {" + items + "}")[0];
    }

    [Fact]
    public void InputWatchersSetTheirComponentsAndReportViewChangesAfterStart()
    {
        var options = Add<DropdownOptionsWatcher>();
        var dropdown = Add<DropdownWatcher>(options.gameObject);
        var input = Add<InputFieldWatcher>();
        var slider = Add<SliderWatcher>();
        var toggle = Add<ToggleWatcher>();
        var toggleAction = Add<ToggleActionWatcher>(toggle.gameObject);
        var seen = new List<object>();
        dropdown.OnViewChanged = v => seen.Add(v);
        input.OnViewChanged = v => seen.Add(v);
        slider.OnViewChanged = v => seen.Add(v);
        toggle.OnViewChanged = v => seen.Add(v);
        toggleAction.Callback = v => seen.Add(v);

        options.OnModelChanged(Table("'low', 'high'"));
        Assert.Equal(new[] { "low", "high" }, options.Target.options.Select(o => o.text));
        dropdown.OnModelChanged(1);
        input.OnModelChanged("abc");
        slider.OnModelChanged(2f);
        toggle.OnModelChanged(true);
        // The slider reads back 1 rather than 2 because a Unity Slider clamps to its default
        // maximum of 1.
        Assert.Equal((1, "abc", 1f, true), (dropdown.Target.value, input.Target.text, slider.Target.value, toggle.Target.isOn));
        // Model changes made before any frame has run do not raise OnViewChanged.
        Assert.Empty(seen);

        // After the first frame, edits to the components are reported; the Toggle is shared, so
        // turning it off is reported twice, by ToggleWatcher and by ToggleActionWatcher's
        // Callback.
        PlayerLoop.Frame(0.1f);
        dropdown.Target.value = 0;
        input.Target.text = "xyz";
        slider.Target.value = 0.5f;
        toggle.Target.isOn = false;
        Assert.Equal(new object[] { 0, "xyz", 0.5f, false, false }, seen);
        // A null model clears the dropdown's options.
        options.OnModelChanged(null);
        Assert.Empty(options.Target.options);
    }

    [Fact]
    public void DisplayWatchersSetTheirComponentsAndChildGroupClonesHidesAndDestroys()
    {
        var active = Add<GameObjectWatcher>();
        active.OnModelChanged(false);
        Assert.False(active.gameObject.activeSelf);
        var fill = Add<ImageFillWatcher>();
        var raycast = Add<ImageRaycastWatcher>(fill.gameObject);
        fill.OnModelChanged(0.25f);
        raycast.OnModelChanged(false);
        // Both watchers sit on one object, so they act on the same Image.
        Assert.Equal((0.25f, false), (fill.Target.fillAmount, fill.Target.raycastTarget));
        var text = Add<TextWatcher>();
        var color = Add<TextColorWatcher>(text.gameObject);
        text.OnModelChanged("hi");
        color.OnModelChanged(Color.red);
        Assert.Equal(("hi", Color.red), (text.Target.text, text.Target.color));

        var group = Add<ChildGroupWatcher>();
        // The single child serves as the template that ChildGroupWatcher clones.
        new GameObject("item").transform.SetParent(group.transform);
        group.OnModelChanged(3);
        Assert.Equal(3, group.transform.childCount);
        group.OnModelChanged(1);
        // Shrinking the count hides the surplus children and keeps them.
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => group.transform.GetChild(i).gameObject.activeSelf));
        // With DestroyUnusedChild set, surplus children are destroyed, which only shows in
        // childCount after a frame has run.
        group.DestroyUnusedChild = true;
        group.OnModelChanged(4);
        group.OnModelChanged(2);
        PlayerLoop.Frame(0.1f);
        Assert.Equal(2, group.transform.childCount);
        group.OnModelChanged(0);
        PlayerLoop.Frame(0.1f);
        // A count of 0 still leaves one child, hidden, so a later count can clone or show it
        // again.
        Assert.Equal(1, group.transform.childCount);
        Assert.False(group.transform.GetChild(0).gameObject.activeSelf);
        group.OnModelChanged(1);
        Assert.True(group.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ImageWatchersLoadByAddressOrFromTheAtlasAndKeepTheSpriteOnAFailedLoad()
    {
        var image = Add<ImageWatcher>();
        // The sprite for an address appears only after a frame, once the load has finished.
        image.OnModelChanged("icon_gold");
        PlayerLoop.Frame(0.1f);
        Assert.Equal("icon_gold", image.Target.sprite.name);
        // With Atlas set, the model names a sprite inside that atlas.
        image.Atlas = new AssetReference("ui_icons");
        image.OnModelChanged("gem");
        PlayerLoop.Frame(0.1f);
        Assert.Equal("gem", image.Target.sprite.name);
        image.OnModelChanged("nope");
        PlayerLoop.Frame(0.1f);
        // A load that fails keeps the previous sprite and logs a single error.
        Assert.Equal("gem", image.Target.sprite.name);
        Assert.Single(errors);
        // A change made while a load is pending wins over it.
        image.OnModelChanged("coin");
        image.OnModelChanged("");
        PlayerLoop.Frame(0.1f);
        // The later empty model, given before the frame, wins, so no sprite is shown.
        Assert.Null(image.Target.sprite);

        var raw = Add<RawImageWatcher>();
        raw.OnModelChanged("bg_main");
        PlayerLoop.Frame(0.1f);
        Assert.Equal("bg_main", raw.Target.texture.name);
        // Repeating the same address and then clearing it before a frame still leaves no texture.
        raw.OnModelChanged("bg_main");
        raw.OnModelChanged(null);
        PlayerLoop.Frame(0.1f);
        Assert.Null(raw.Target.texture);
    }

    [Fact]
    public void LocalizeWatchersSetTheKeyAndArgs()
    {
        // The language is fixed so the expected strings below match their English forms.
        Localization.Language = SystemLanguage.English;
        var key = Add<LocalizeWatcher>();
        var args = Add<LocalizeArgsWatcher>(key.gameObject);
        var text = key.GetComponent<Text>();
        key.OnModelChanged("level");
        args.OnModelChanged(4);
        // The key watcher sets the key and the args watcher fills its argument: key "level" with 4
        // gives "Level 4".
        Assert.Equal("Level 4", text.text);
        args.OnModelChanged("ten");
        Assert.Equal("Level ten", text.text);
        // A table model on the key watcher carries the key first and its arguments after it.
        key.OnModelChanged(Table("'reward', '5', '2'"));
        Assert.Equal("5 gold and 2 gems", text.text);
        // A table on the args watcher replaces all arguments at once and keeps the current key.
        args.OnModelChanged(Table("'7', '1'"));
        Assert.Equal("7 gold and 1 gems", text.text);
    }

    [Fact]
    public void GuideFingerWatchersPointAtTheTargetAndReportClicks()
    {
        var target = Add<GuideFingerTargetWatcher>();
        var click = Add<GuideFingerClickWatcher>(target.gameObject);
        var counts = new List<int>();
        click.OnViewChanged = counts.Add;
        // Only the button has a RectTransform; "Plain" exists to trigger the error for a target
        // without one.
        var button = new GameObject("Button", typeof(RectTransform));
        button.transform.SetParent(new GameObject("Canvas").transform);
        button.transform.position = new Vector3(3, 4, 0);
        new GameObject("Plain");

        target.OnModelChanged("Canvas/Button");
        target.OnModelChanged("Canvas/None");
        target.OnModelChanged("Plain");
        // The two bad paths each log one error and leave the finger on "Canvas/Button".
        Assert.Equal(new[] { "Canvas/None not found", "Plain require RectTransform" }, errors);
        PlayerLoop.Frame(0.1f);
        // After a frame the finger's own transform sits at the button's position.
        Assert.Equal(new Vector3(3, 4, 0), target.transform.position);
        target.Target.OnPointerClick(new PointerEventData());
        target.Target.OnPointerClick(new PointerEventData());
        target.OnModelChanged(null);
        target.Target.OnPointerClick(new PointerEventData());
        // Each reported click carries a running count, and clicks after a null target are not
        // reported.
        Assert.Equal(new[] { 1, 2 }, counts);
    }

    [Fact]
    public void LongPressRepeatsAfterTheHoldUntilReleaseAndNumberDanceStepsToItsTarget()
    {
        var press = Add<LongPressWatcher>();
        int calls = 0;
        press.Callback = () => calls++;
        press.OnPointerDown(new PointerEventData());
        var dance = Add<NumberDanceWatcher>();
        dance.OnModelChanged(0);
        dance.OnModelChanged(25);
        Assert.Equal("0", dance.Target.text);

        // At 1/16 s per frame, nine frames (0.5625 s) bring no repeat yet and show the number part
        // way from 0 to 25.
        PlayerLoop.Frames(9, 1 / 16f);
        Assert.Equal((0, "18"), (calls, dance.Target.text));
        PlayerLoop.Frame(1 / 16f);
        // The tenth frame (0.625 s) gives the first repeat, and the number lands exactly on 25.
        Assert.Equal((1, "25"), (calls, dance.Target.text));
        PlayerLoop.Frames(4, 1 / 16f);
        // Four more frames bring two more repeats, three in all.
        Assert.Equal(3, calls);
        press.OnPointerUp(new PointerEventData());
        PlayerLoop.Frames(4, 1 / 16f);
        // After release, further frames add no calls.
        Assert.Equal(3, calls);
    }
}
