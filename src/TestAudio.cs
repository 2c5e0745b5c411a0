/*
 * Keyboard controls for one AudioSource, polled every frame. Left jumps back pointtime seconds and
 * stops at 0. Right jumps forward only if the jump lands before the clip ends. Space fades the
 * volume to 0 over 2 seconds with DOTween and then pauses, or resumes at full volume if not
 * playing. The text shows position and length to one decimal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TestAudio : MonoBehaviour
{
    public AudioSource audioSource;
    public float pointtime = 5f;
    public Text text;
    // Update is called once per frame
    void Update()
    {
        //快退
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // With pointtime 5 at 3 s, stepping back would give -2, so the position is set to 0
            // instead.
            if (audioSource.time < pointtime)
            {
                audioSource.time = 0f;
            }
            else
            {
                audioSource.time -= pointtime;
            } 
        }
        //快进
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            // With pointtime 5 on a 12 s clip, at 8 s the target 13 is past the end, so nothing
            // happens; at 6 s it moves to 11.
            if ((audioSource.time + pointtime) < audioSource.clip.length)
            {
                audioSource.time += pointtime;
            } 
        }
        //播放/暂停
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (audioSource.isPlaying)
            {
                float f = 1f;
                // The tween starts from the local f = 1, not the current volume, so the fade
                // always runs from full volume down to 0.
                DOTween.To(() => f, x => audioSource.volume = x, 0f, 2f)
                    .OnComplete(delegate ()
                    {
                        audioSource.Pause();
                    });
            }
            else
            {
                audioSource.Play();
                audioSource.volume = 1f;
            }
        }
        text.text = string.Format("{0}:{1}", audioSource.time.ToString("f1"), audioSource.clip.length.ToString("f1"));
    }
}
