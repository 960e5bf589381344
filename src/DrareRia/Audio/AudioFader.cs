/*
 * Fades an AudioSource's volume from InitialVolume to TargetVolume over Duration seconds, starting
 * playback if it is stopped, then stops the source and disables itself; re-enabling restarts the
 * fade from zero.
 */
using UnityEngine;

namespace DrareRia.Audio
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioFader : MonoBehaviour
    {       
        public AudioSource AudioSource;
        
        public float InitialVolume;
        public float TargetVolume;
        public float Duration;
        float elapsedTime_;

        void Awake()
        {
            this.AudioSource = GetComponent<AudioSource>();
        }

        public void OnEnable()
        {
            this.elapsedTime_ = 0;
        }

        void Update()
        {
            if (!this.AudioSource.isPlaying)
            {
                this.AudioSource.Play();
            }

            this.elapsedTime_ += Time.deltaTime;
            // Lerp clamps the ratio to 0..1, so with Duration 2 and 2.5 seconds elapsed the volume
            // stays at TargetVolume.
            this.AudioSource.volume = Mathf.Lerp(this.InitialVolume, this.TargetVolume, this.elapsedTime_ / this.Duration);

            if (this.elapsedTime_ > this.Duration)
            {
                this.AudioSource.Stop();
                this.enabled = false;
            }
        }
    }
}
