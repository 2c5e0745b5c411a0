// Stand-in for Fungus: SayDialog, shows a line in its story text through its Writer.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    public class SayDialog : MonoBehaviour
    {
        [SerializeField]
        protected Text storyText;

        // Set by the Say command before Say; printed with the line.
        public Character SpeakingCharacter { get; set; }

        protected virtual void Awake()
        {
            if (storyText == null)
            {
                storyText = GetComponentInChildren<Text>(true);
            }
        }

        public virtual void Say(string text, bool clearPrevious, bool waitForInput, bool fadeWhenDone, bool stopVoiceover, bool waitForVO, AudioClip voiceOverClip, Action onComplete)
        {
            // This stub ignores fadeWhenDone, stopVoiceover, waitForVO and voiceOverClip, which
            // Fungus uses to fade the dialog out and to play or stop voice-over.
            StartCoroutine(DoSay(text, clearPrevious, waitForInput, fadeWhenDone, stopVoiceover, waitForVO, voiceOverClip, onComplete));
        }

        protected IEnumerator DoSay(string text, bool clearPrevious, bool waitForInput, bool fadeWhenDone, bool stopVoiceover, bool waitForVO, AudioClip voiceOverClip, Action onComplete)
        {
            string speaker = SpeakingCharacter != null ? SpeakingCharacter.CharacterName : gameObject.name;
            Host.Log("say " + speaker + ": " + text);
            Writer writer = GetComponent<Writer>();
            if (writer == null)
            {
                writer = gameObject.AddComponent<Writer>();
            }
            yield return writer.Write(storyText, text, clearPrevious, waitForInput);
            if (onComplete != null)
            {
                onComplete();
            }
        }
    }
}
