/*
 * Starts each test from empty localization state and checks language choice, loading language
 * files and the Localize component. The constructor clears saved prefs and uses reflection to
 * reset Localization's private static fields: supported languages, the loaded dictionary and the
 * current language. It also collects logged errors for assertions. Dispose removes the log handler
 * and restores the UI culture that the tests change.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using DrareRia.Locale;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests : IDisposable
{
    /// <summary>
    /// Kept so Dispose can restore the culture after tests set CurrentUICulture.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;
    readonly List<string> errors = new List<string>();

    public LocalizationTests()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        // The static fields hold state across tests in the same process, so each test starts with
        // no languages, no dictionary and Unknown.
        var flags = BindingFlags.Static | BindingFlags.NonPublic;
        typeof(Localization).GetField("supportedLanguageList_", flags).SetValue(null, new List<SystemLanguage>());
        typeof(Localization).GetField("localizeDict_", flags).SetValue(null, null);
        typeof(Localization).GetField("language_", flags).SetValue(null, SystemLanguage.Unknown);
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        CultureInfo.CurrentUICulture = culture;
    }

    void OnLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error)
        {
            errors.Add(condition);
        }
    }

    [Fact]
    public void PrefferedLanguageTakesThePreferenceThenTheSystemThenEnglishThenTheFirst()
    {
        // With no supported language the result is Unknown, and exactly one error is logged.
        Assert.Equal(SystemLanguage.Unknown, Localization.PrefferedLanguage());
        Assert.Equal("Localization: No supported language", Assert.Single(errors));

        // French is not supported. The first result, Chinese, is the only language listed; once
        // English is added, English is chosen over it.
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        Localization.AddSupportedLanguage(SystemLanguage.Chinese);
        Assert.Equal(SystemLanguage.Chinese, Localization.PrefferedLanguage());
        Localization.AddSupportedLanguage(SystemLanguage.English);
        Assert.Equal(SystemLanguage.English, Localization.PrefferedLanguage());

        // A supported system culture beats English, and a saved "Language" pref beats the system
        // culture.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Assert.Equal(SystemLanguage.Chinese, Localization.PrefferedLanguage());
        PlayerPrefs.SetInt("Language", (int)SystemLanguage.English);
        Assert.Equal(SystemLanguage.English, Localization.PrefferedLanguage());
    }

    [Fact]
    public void SettingALanguageLoadsItsFileAndOneWithoutAFileKeepsTheOld()
    {
        int changes = 0;
        Action count = () => changes++;
        Localization.OnLanguageChanged += count;
        // Get fills the format arguments into the loaded string and returns null for an unknown
        // key.
        Localization.Language = SystemLanguage.English;
        Assert.Equal("Start", Localization.Get("start"));
        Assert.Equal("7 gold and 2 gems", Localization.Get("reward", 7, 2));
        Assert.Null(Localization.Get("nope"));

        // French has no file, so the language stays English. The change counter reaches only 2,
        // from English and Chinese.
        Localization.Language = SystemLanguage.French;
        Assert.Equal("Resolve path for language French fail", Assert.Single(errors));
        Assert.Equal(SystemLanguage.English, Localization.Language);

        Localization.Language = SystemLanguage.Chinese;
        Assert.Equal("第3关", Localization.Get("level", 3));
        Assert.Equal(2, changes);
        Localization.OnLanguageChanged -= count;
    }

    [Fact]
    public void LocalizeRendersItsKeyAndArgsAndFollowsTheLanguageWhileEnabled()
    {
        Localization.Language = SystemLanguage.English;
        var localize = new GameObject("label").AddComponent<Localize>();
        var text = localize.GetComponent<Text>();
        // With no key the label shows "[UNKNOWN]", and a missing key is shown in brackets.
        Assert.Equal("[UNKNOWN]", text.text);
        localize.Key = "nope";
        Assert.Equal("[nope]", text.text);
        localize.Key = "start";
        Assert.Equal("Start", text.text);

        // One argument for a two-placeholder string shows the raw string in red and logs one
        // error; supplying both arguments renders it normally.
        localize.Format("reward", new[] { "5" });
        Assert.Equal("<color=red>{0} gold and {1} gems</color>", text.text);
        Assert.Single(errors);
        localize.Args = new[] { "5", "2" };
        Assert.Equal("5 gold and 2 gems", text.text);

        Localization.Language = SystemLanguage.Chinese;
        Assert.Equal("5金币和2宝石", text.text);
        // While disabled, the label ignores language changes. Re-enabling it re-renders the text
        // in the current language.
        localize.enabled = false;
        Localization.Language = SystemLanguage.English;
        Assert.Equal("5金币和2宝石", text.text);
        localize.enabled = true;
        Assert.Equal("5 gold and 2 gems", text.text);
    }
}
