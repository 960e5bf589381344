/*
 * Checks AudioManager's settings loading, background track switching and one-shot sounds. The
 * manager's object is built inactive, its private sound source and track clips are set by
 * reflection, and only then is it activated, so Unity runs its Awake with those fields in place.
 * The clip on the manager's own AudioSource is the main track that the manager falls back to.
 */
using System.IO;
using System.Reflection;
using DrareRia.Audio;
using UnityEngine;
using Xunit;

public class AudioTests
{
    readonly AudioManager manager;
    readonly AudioSource sound;
    readonly AudioClip boss = new AudioClip();
    readonly AudioClip rainbow = new AudioClip();
    readonly AudioClip main = new AudioClip();

    public AudioTests()
    {
        PlayerLoop.Reset();
        var go = new GameObject("audio");
        go.SetActive(false);
        manager = go.AddComponent<AudioManager>();
        go.GetComponent<AudioSource>().clip = main;
        sound = new GameObject("sound").AddComponent<AudioSource>();
        Set("soundAudioSource", sound);
        Set("bossBgm", boss);
        Set("rainbowBgm", rainbow);
        go.SetActive(true);
    }

    void Set(string field, object value)
    {
        typeof(AudioManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, value);
    }

    [Fact]
    public void SetupReadsTheLuaSettingsFileAndKeepsSettingsWhenItIsBroken()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // Each run uses its own temp folder, so no settings from earlier runs are read.
        Application.persistentDataPath = dir;
        Directory.CreateDirectory(Path.Combine(dir, "LocalData"));
        string file = Path.Combine(dir, "LocalData", "appData.bin");
        // The settings file holds Lua source that returns a table.
        File.WriteAllText(file, "return { audio = { bgm = false, sound = true } }");
        manager.Setup();
        Assert.False(manager.IsBgmOn);
        Assert.True(manager.IsSoundOn);
        // With bgm off the manager also disables its background AudioSource.
        Assert.False(manager.GetComponent<AudioSource>().enabled);

        // Truncated Lua cannot run, and the settings read before stay as they were.
        File.WriteAllText(file, "return { audio = ");
        manager.Setup();
        Assert.False(manager.IsBgmOn);

        File.Delete(file);
        // With no file both settings take their default of on.
        manager.Setup();
        Assert.True(manager.IsBgmOn);
        Assert.True(manager.IsSoundOn);
    }

    [Fact]
    public void BgmSwitchesToTheNamedTrackAndBack()
    {
        var source = manager.GetComponent<AudioSource>();
        manager.TryPlayBgm("boss");
        Assert.Same(boss, source.clip);
        Assert.True(source.isPlaying);
        // Stopping a track that is not playing leaves the current clip alone.
        manager.TryStopBgm("rainbow");
        Assert.Same(boss, source.clip);
        manager.TryStopBgm("boss");
        Assert.Same(main, source.clip);
    }

    [Fact]
    public void OneShotsPlayOnlyWhileSoundIsOn()
    {
        var player = new GameObject("button").AddComponent<AudioPlay>();
        player.clip = new AudioClip();
        manager.IsSoundOn = false;
        player.PlayOneShot();
        // With sound off the one-shot never reaches the sound source.
        Assert.False(sound.isPlaying);
        manager.IsSoundOn = true;
        player.PlayOneShot(true);
        Assert.True(sound.isPlaying);
    }
}
