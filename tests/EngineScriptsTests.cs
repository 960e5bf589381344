/*
 * Runs small engine scripts under a simulated player loop, which the constructor resets before
 * each test. The tests cover an RC4 round trip, an audio fade that stops playback, a tip text that
 * holds and then fades, and a loader whose prefab clone outlives a scene load.
 */
using System.Text;
using DrareRia.Audio;
using DrareRia.Crypto;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EngineScriptsTests
{
    public EngineScriptsTests()
    {
        PlayerLoop.Reset();
    }

    [Fact]
    public void Rc4EncryptsTheKnownVectorAndDecryptsItBack()
    {
        // A new RC4 instance with the same key restarts the keystream, so XORing the cipher text
        // again gives the plaintext back.
        byte[] cipher = new RC4(Encoding.ASCII.GetBytes("Key")).XORKeyStream(Encoding.ASCII.GetBytes("Plaintext"));
        Assert.Equal("BBF316E8D940AF0AD3", System.Convert.ToHexString(cipher));
        byte[] plain = new RC4(Encoding.ASCII.GetBytes("Key")).XORKeyStream(cipher);
        Assert.Equal("Plaintext", Encoding.ASCII.GetString(plain));
    }

    [Fact]
    public void AudioFaderFadesThenStopsAndDisablesItself()
    {
        var fader = new GameObject("fader").AddComponent<AudioFader>();
        fader.AudioSource.clip = new AudioClip();
        fader.InitialVolume = 1;
        fader.TargetVolume = 0;
        fader.Duration = 1;
        // Two 0.25 s frames are half of the 1 s duration, so the volume sits halfway from 1 to 0.
        PlayerLoop.Frames(2, 0.25f);
        Assert.Equal(0.5f, fader.AudioSource.volume, 3);
        Assert.True(fader.AudioSource.isPlaying);
        // After 1.25 s the fade is past its duration, so playback stops and the component disables
        // itself.
        PlayerLoop.Frames(3, 0.25f);
        Assert.False(fader.AudioSource.isPlaying);
        Assert.False(fader.enabled);
    }

    [Fact]
    public void TipShowsAtFullAlphaThenFadesAfterTwoSeconds()
    {
        var go = new GameObject("tips");
        go.AddComponent<YZTipManager>();
        var text = go.AddComponent<Text>();
        text.color = new Color(1, 1, 1, 0);
        YZTipManager.Instance.ShowTip(text, "hello");
        Assert.Equal("hello", text.text);
        // After 19 frames (1.9 s) the alpha is 1, although it started at 0. Two more frames take
        // it past two seconds, where it is 0.
        PlayerLoop.Frames(19, 0.1f);
        Assert.Equal(1f, text.color.a);
        PlayerLoop.Frames(2, 0.1f);
        Assert.Equal(0f, text.color.a);
    }

    [Fact]
    public void LoaderInstantiatesItsPrefabsOnceAndKeepsThemOverASceneLoad()
    {
        var handle = Addressables.LoadAssetAsync<GameObject>("gold1");
        PlayerLoop.Frame(0.1f);
        for (int i = 0; i < 2; i++)
        {
            var host = new GameObject("loader");
            // The host is inactive while prefabs is assigned, so the loader has its prefab before
            // it is enabled.
            host.SetActive(false);
            host.AddComponent<YZDontDestroyLoader>().prefabs = new[] { handle.Result };
            host.SetActive(true);
        }
        SceneManager.LoadScene("Next");
        Assert.Null(GameObject.Find("loader"));
        var clone = GameObject.Find("gold1");
        Assert.NotNull(clone);
        // Destroy takes effect at the end of the frame, so the clone disappears only after the
        // next frame.
        Object.Destroy(clone);
        PlayerLoop.Frame(0.1f);
        Assert.Null(GameObject.Find("gold1"));
    }
}
