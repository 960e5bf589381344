/*
 * Drives one music source and one sound-effect source, each with an on/off switch. Setup reads the
 * saved switches from a Lua chunk in LocalData/appData.bin, turns both on when the file is absent,
 * and logs any exception. TryPlayBgm switches music to the boss or rainbow clip, and TryStopBgm
 * returns to the clip captured in Awake.
 */
using System.IO;
using UnityEngine;
using XLua;

namespace DrareRia.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioManager : SingletonBehaviour<AudioManager>
    {
        [SerializeField]
        private AudioClip bossBgm;
        [SerializeField]
        private AudioClip rainbowBgm;
        private AudioClip bgm;

        bool isBgmOn = true;
        public bool IsBgmOn
        {
            get => isBgmOn;
            set
            {
                isBgmOn = value;
                // Music is silenced by disabling the source component; its clip stays assigned.
                bgmAudioSource.enabled = IsBgmOn;
            }
        }

        bool isSoundOn = true;
        public bool IsSoundOn
        {
            get => isSoundOn;
            set
            {
                isSoundOn = value;
            }
        }

        [SerializeField]
        AudioSource bgmAudioSource;

        [SerializeField]
        AudioSource soundAudioSource;

        void Awake()
        {
            base.Awake();
            bgmAudioSource = GetComponent<AudioSource>();
            // The scene's clip is remembered as the default that TryStopBgm restores.
            bgm = bgmAudioSource.clip;
        }

        public void Setup()
        {
            var path = Path.Combine(Application.persistentDataPath, "LocalData", "appData.bin");

            if (File.Exists(path) == false)
            {
                IsBgmOn = true;
                IsSoundOn = true;
                return;
            }

            try
            {
                var content = File.ReadAllText(path);
                // Disposed on leaving the block, also when the chunk fails or returns no table.
                using var luaEnv = new LuaEnv();
                // The chunk's first return value must be a table; otherwise data is null and the
                // next line throws into the catch below.
                var data = luaEnv.DoString(content)[0] as LuaTable;

                IsBgmOn = data.GetInPath<bool>("audio.bgm");
                IsSoundOn = data.GetInPath<bool>("audio.sound");
            }
            catch (System.Exception e)
            {
                Debug.LogError(e);
            }
        }
        public void TryPlayBgm(string bgmName)
        {
            AudioClip playAudioClip;
            // Any name other than "boss" selects the rainbow clip, and playback restarts only when
            // the clip actually changes.
            if (bgmName == "boss")
            {
                playAudioClip = bossBgm;
            }
            else
            {
                playAudioClip = rainbowBgm;
            }
            if (bgmAudioSource.clip != playAudioClip)
            {
                bgmAudioSource.clip = playAudioClip;
                bgmAudioSource.Play();
            }

        }
        public void TryStopBgm(string bgmName)
        {
            AudioClip stopAudioClip;
            if (bgmName == "boss")
            {
                stopAudioClip = bossBgm;
            }
            else
            {
                stopAudioClip = rainbowBgm;
            }
            // The default returns only if the named clip is the one playing; otherwise nothing
            // changes.
            if (bgmAudioSource.clip == stopAudioClip)
            {
                bgmAudioSource.clip = bgm;
                bgmAudioSource.Play();
            }
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null || isSoundOn == false) return;
            soundAudioSource.PlayOneShot(clip);
        }
    }
}
