// Stand-in for Fungus: WriterAudio, plays a sound effect while its Writer types a line.
using UnityEngine;

namespace Fungus
{
    public class WriterAudio : MonoBehaviour
    {
        [SerializeField]
        protected AudioClip soundEffect;

        AudioSource audioSource;

        protected virtual void Awake()
        {
            FindAudioSource();
        }

        internal void StartSound()
        {
            if (soundEffect == null)
            {
                return;
            }
            FindAudioSource();
            audioSource.clip = soundEffect;
            audioSource.loop = true;
            audioSource.Play();
        }

        internal void StopSound()
        {
            if (audioSource != null && audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }

        void FindAudioSource()
        {
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
            }
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
        }
    }
}
