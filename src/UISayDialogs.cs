/*
 * A Fungus dialog for UI text that uses the shared font and resets its sibling Writers before each
 * line.
 */
using System;
using UnityEngine;

public class UISayDialogs : Fungus.SayDialog
{
    public Action<bool> OnAppear;
    private Writers writers;
    protected override void Awake()
    {
        base.Awake();
        // Say requires a Writers component on the same object.
        writers = GetComponent<Writers>();
        if (GameEntry.SayDialog != null)
        {
            storyText.font = GameEntry.SayDialog.font;
        }
    }

    public override void Say(string text, bool clearPrevious, bool waitForInput, bool fadeWhenDone, bool stopVoiceover, bool waitForVO, AudioClip voiceOverClip, Action onComplete)
    {
        writers.OnShow();
        StartCoroutine(DoSay(text, clearPrevious, waitForInput, fadeWhenDone, stopVoiceover, waitForVO, voiceOverClip, ()=>
        { 
            onComplete.Invoke();
        }));
    }
}
