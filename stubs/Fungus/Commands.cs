// Stand-in for Fungus: the commands of a flowchart block (say a line, call code, wait a time, wait on a bool).
using System;
using System.Collections;
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// One step of a block. Commands hold no per-run state; everything that belongs to one
    /// flowchart is found through the flowchart passed to Execute.
    /// </summary>
    public abstract class Command
    {
        public abstract IEnumerator Execute(Flowchart flowchart);
    }

    /// <summary>
    /// Says a line through a character's SetSayDialog and waits until the dialog is done.
    /// characterPath names the speaking Character's object by its path from the flowchart's
    /// parent; without one the flowchart's own Character speaks.
    /// </summary>
    public class Say : Command
    {
        public readonly string text;
        public readonly string characterPath;

        public Say(string text, string characterPath = null)
        {
            this.text = text;
            this.characterPath = characterPath;
        }

        public override IEnumerator Execute(Flowchart flowchart)
        {
            Character character = FindCharacter(flowchart);
            SayDialog dialog = character != null ? character.SetSayDialog : null;
            if (dialog == null)
            {
                string speaker = character != null ? character.CharacterName : "";
                Host.Log("say " + speaker + ": " + text + " (no dialog)");
                yield break;
            }
            if (!dialog.gameObject.activeSelf)
            {
                dialog.gameObject.SetActive(true);
            }
            bool done = false;
            dialog.SpeakingCharacter = character;
            dialog.Say(text, true, true, true, true, false, null, () => done = true);
            while (!done)
            {
                yield return null;
            }
        }

        Character FindCharacter(Flowchart flowchart)
        {
            if (string.IsNullOrEmpty(characterPath))
            {
                return flowchart.GetComponent<Character>();
            }
            Transform origin = flowchart.transform.parent != null ? flowchart.transform.parent : flowchart.transform;
            Transform node = origin.Find(characterPath);
            if (node == null)
            {
                Host.Log("say: no character at " + characterPath);
                return null;
            }
            return node.GetComponent<Character>();
        }
    }

    /// <summary>
    /// Runs code. The form that takes the flowchart lets the code find objects through the
    /// flowchart that runs it, a clone's own among them.
    /// </summary>
    public class Call : Command
    {
        readonly Action<Flowchart> action;

        public Call(Action action)
        {
            this.action = f => action();
        }

        public Call(Action<Flowchart> action)
        {
            this.action = action;
        }

        public override IEnumerator Execute(Flowchart flowchart)
        {
            action(flowchart);
            yield break;
        }
    }

    /// <summary>
    /// Waits for a number of seconds.
    /// </summary>
    public class Wait : Command
    {
        public readonly float duration;

        public Wait(float duration)
        {
            this.duration = duration;
        }

        public override IEnumerator Execute(Flowchart flowchart)
        {
            yield return new WaitForSeconds(duration);
        }
    }

    /// <summary>
    /// Waits until a boolean variable of the flowchart is true, then sets it back to false.
    /// </summary>
    public class WaitBool : Command
    {
        public readonly string variable;

        public WaitBool(string variable)
        {
            this.variable = variable;
        }

        public override IEnumerator Execute(Flowchart flowchart)
        {
            while (!flowchart.GetBooleanVariable(variable))
            {
                yield return null;
            }
            flowchart.SetBooleanVariable(variable, false);
        }
    }
}
