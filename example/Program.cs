/*
 * Runs a text-driven session against the built world. Main builds the world, with the joystick
 * unless an argument reads "keyboard", then reads stdin line by line: text after '#' is dropped,
 * blank lines are skipped, and each command is echoed before Run dispatches it. Tap and Show find
 * objects by name or path suffix, and Tap refuses a target that Blocked judges covered within its
 * form.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: builds the world, then runs the frame loop on the commands read from stdin.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        World.Build(!args.Contains("keyboard"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Everything from the first '#' on is a comment, so "tap btn_play # start" runs "tap
            // btn_play".
            line = line.Split('#')[0].Trim();
            if (line.Length > 0)
            {
                Console.WriteLine("> " + line);
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
        }
        // Reached at end of input.
        Application.Quit();
    }

    public static void Run(string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Advances the frame loop by the given seconds, parsed with the invariant culture
                // so "0.5" reads the same in any locale.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                // Key names are KeyCode names; any third word other than "down" means up.
                Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2] == "down");
                break;
            case "stick":
                // Sets axisX on every ETCJoystick in the world, e.g. "stick -1".
                foreach (var joystick in Host.All().SelectMany(go => go.GetComponents<ETCJoystick>()))
                {
                    joystick.axisX = float.Parse(words[1], CultureInfo.InvariantCulture);
                }
                break;
            case "tap":
                if (words.Length == 1)
                {
                    // With no name, Host.Tap is called without a target.
                    Host.Tap();
                }
                else
                {
                    Tap(words[1]);
                }
                break;
            case "show":
                Show(words[1]);
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static string PathOf(Transform t)
    {
        // Slash-joined names from the scene root, e.g. "UIMain/window/btn/btn_play".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static GameObject Find(string name)
    {
        // Matches an active object by its name or by a path suffix, so "btn/btn_play" finds
        // ".../window/btn/btn_play"; the first match in Host.All order wins.
        return Host.All().FirstOrDefault(go => go.activeInHierarchy && (go.name == name || PathOf(go.transform).EndsWith("/" + name)));
    }

    static void Tap(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            Console.WriteLine("nothing to tap: " + name);
        }
        else if (Blocked(go))
        {
            Console.WriteLine("tap blocked: " + name);
        }
        else if (go.GetComponent<IPointerClickHandler>() != null)
        {
            go.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }
        else if (go.GetComponent<Button>() != null)
        {
            go.GetComponent<Button>().onClick.Invoke();
        }
    }

    /// <summary>
    /// A form that is paused, or a raycast target drawn after the object in its form, other than
    /// its siblings' (buttons side by side), takes the tap.
    /// </summary>
    static bool Blocked(GameObject target)
    {
        Transform form = target.transform;
        // Climbs to the form, the ancestor whose parent holds UIComponent.
        while (form.parent != null && form.parent.GetComponent<UIComponent>() == null)
        {
            form = form.parent;
        }
        // Not under any form, so never blocked.
        if (form.parent == null)
        {
            return false;
        }
        var group = form.GetComponent<CanvasGroup>();
        if (group != null && !group.blocksRaycasts)
        {
            return true;
        }
        // Transforms come in hierarchy order, so those after the target are drawn later.
        var order = form.GetComponentsInChildren<Transform>().ToList();
        int index = order.IndexOf(target.transform);
        // Skips the subtree of the target's parent (its siblings and its own children); anything
        // else later with a visible raycast Graphic blocks, e.g. UIMain's "shadow" over "window"
        // while it is such a target.
        return order.Skip(index + 1).Any(t => !PathOf(t).StartsWith(PathOf(target.transform.parent) + "/")
            && t.GetComponent<Graphic>() is Graphic g && g.raycastTarget && g.color.a > 0);
    }

    static void Show(string name)
    {
        // Falls back to inactive objects, so show can report hidden ones.
        GameObject go = Find(name) ?? Host.All().FirstOrDefault(o => o.name == name || PathOf(o.transform).EndsWith("/" + name));
        if (go == null)
        {
            Console.WriteLine("no object: " + name);
            return;
        }
        // Text wins over Graphic and Graphic over SpriteRenderer; alpha prints to two decimals.
        string what = go.GetComponent<Text>() != null ? "text \"" + go.GetComponent<Text>().text + "\""
            : go.GetComponent<Graphic>() != null ? "alpha " + go.GetComponent<Graphic>().color.a.ToString("F2")
            : go.GetComponent<SpriteRenderer>() != null ? "alpha " + go.GetComponent<SpriteRenderer>().color.a.ToString("F2") : "";
        var anim = go.GetComponent<Animator>();
        what += anim != null ? " clip " + (anim.clipName ?? "none") : "";
        Console.WriteLine(string.Format("{0}: {1} at {2} {3}", name, go.activeInHierarchy ? "active" : "inactive", go.transform.position, what.Trim()));
    }
}
