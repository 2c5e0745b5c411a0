/*
 * Plays background music from one AudioSource, caching clips by name in clipList. Clips come from
 * the Resources folder "AudioClip", either all at once through Load or one at a time on first
 * request; StopBGM fades out and stops, and ChangeBGM fades out, switches clip and fades back in,
 * each fade lasting two seconds.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
public class SoundComonpent : GameFrameworkComponent
{
    public Dictionary<string, AudioClip> clipList = new Dictionary<string, AudioClip>();

    public AudioSource audioSource;

    public void Load()
    {
        AudioClip[] sounds = Resources.LoadAll<AudioClip>("AudioClip");
        for (int i = 0; i < sounds.Length; i++)
        {
            // Dictionary.Add throws on a name already cached, e.g. on a second Load call.
            clipList.Add(sounds[i].name, sounds[i]);
        }
    }

    //播放指定背景音乐
    public void PlayBGM(string key)
    {
        AudioClip clip = null;
        // Returns early only while that clip is playing, so a stopped one starts again.
        if (audioSource.clip != null && audioSource.clip.name == key && audioSource.isPlaying)
        {
            return;
        }
        if (clipList.ContainsKey(key))
        {
            clip = clipList[key];
        }
        else
        {
            clip = Resources.Load<AudioClip>("AudioClip/" + key);
            // A failed load caches null too, so later calls for that key skip the load and play
            // nothing.
            clipList.Add(key, clip);
        }


        if (clip != null)
        {
            // Volume is restored because the fades leave it at 0.
            audioSource.volume = 1;
            audioSource.clip = clip;
            audioSource.time = 0;
            audioSource.Play();
        }
    }

    //BGM淡出
    public void StopBGM()
    {
        float value = 1;
        // The tween starts from the captured 1, not the current volume.
        DOTween.To(() => value, x => audioSource.volume = x, 0, 2).OnComplete(() => audioSource.Stop());
    }


    //改变BGM
    public void ChangeBGM(string key)
    {
        float value = 1;
        DOTween.To(() => value, x => audioSource.volume = x, 0, 2).OnComplete(() => 
        {
            AudioClip clip = null;
            if (clipList.ContainsKey(key))
            {
                clip = clipList[key];
            }
            else
            {
                clip = Resources.Load<AudioClip>("AudioClip/" + key);
                clipList.Add(key, clip);
            }
            if (clip != null)
            {
                DOTween.To(() => audioSource.volume, x => audioSource.volume = x, 1, 2);
                audioSource.clip = clip;
                audioSource.time = 0;
                audioSource.Play();
            }
        });


    }
}
