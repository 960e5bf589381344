/*
 * Plays its clip through the AudioManager singleton; both overloads do the same, and the bool is
 * ignored.
 */
using UnityEngine;

namespace DrareRia.Audio
{
    public class AudioPlay : MonoBehaviour
    {
        [SerializeField]
        public AudioClip clip;
        public void PlayOneShot()
        {
            AudioManager.Instance.PlayOneShot(clip);
        }
        public void PlayOneShot(bool v)
        {
            AudioManager.Instance.PlayOneShot(clip);
        }
    }
}
