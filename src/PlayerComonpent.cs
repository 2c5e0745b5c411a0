/*
 * Holds references to the scene's player object, its controller, say dialog and renderer, filled
 * in by AfterSceneLoad, and plays footstep audio.
 */
using Fungus;
using UnityEngine;

public class PlayerComonpent : GameFrameworkComponent
{
    public Transform player;
    public SayDialog sayDialog;
    public SpriteRenderer sr;
    public PlayerController controller;
    public AudioSource audioSource;
    public AudioClip walk, run;

    public void AfterSceneLoad()
    {
        player = GameObject.Find("Player").transform;
        controller = player.GetComponent<PlayerController>();
        sayDialog = player.Find("SayDialog").GetComponent<SayDialog>();
        sr=player.GetComponent<SpriteRenderer>();
    }

    public void SetPos(Vector3 vector3)
    {
        player.position = vector3;
    }

    public void ShowHidePlayer(bool flag)
    {
        player.gameObject.SetActive(flag);
        // A hidden player becomes kinematic so physics stops moving it; showing it restores a
        // dynamic body.
        controller.rb2d.bodyType = flag ? RigidbodyType2D.Dynamic : RigidbodyType2D.Kinematic;
    }

    public void PlayFootSteps(bool _run = true)
    {
        // A clip that is already playing is left alone, so switching from walk to run takes effect
        // only after the current clip stops.
        if(audioSource.isPlaying){return;}
        audioSource.clip = _run ? run : walk;
        audioSource.Play();
    }

    public void StopFootSteps()
    {
        if(audioSource.isPlaying){
            audioSource.Stop();
        }
    }
}
