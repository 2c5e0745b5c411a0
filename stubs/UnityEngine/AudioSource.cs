// Stand-in for Unity's AudioSource: plays without sound, its time running while it plays; each
// start and stop is printed.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        /// <summary>
        /// This is a plain field here; in Unity, time is a property, and setting it seeks playback.
        /// </summary>
        public float time;
        [NonSerialized]
        bool playing;

        public bool isPlaying
        {
            get { return playing; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            Host.Log("audio " + gameObject.name + ": play " + clip.name);
        }

        public void Pause()
        {
            playing = false;
        }

        public void Stop()
        {
            if (playing)
            {
                Host.Log("audio " + gameObject.name + ": stop " + clip.name);
            }
            playing = false;
            time = 0;
        }

        internal void Step(float deltaTime)
        {
            if (!playing)
            {
                return;
            }
            time += deltaTime;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0)
                {
                    time -= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
