// Stand-in for Unity's Input: keys and taps set by the host, each change seen for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        A, D, E, Q, S, W,
        Space,
        LeftArrow, RightArrow,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static readonly List<KeyValuePair<KeyCode, bool>> pending = new List<KeyValuePair<KeyCode, bool>>();
        internal static bool tapPending;
        internal static bool tap;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 can report a press here, and only on the frame after Host.Tap. Unity
        /// reports the other mouse buttons as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tap; }

        /// <summary>
        /// Applies the host's key changes at the start of a frame.
        /// </summary>
        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            foreach (var change in pending)
            {
                if (change.Value && held.Add(change.Key))
                {
                    down.Add(change.Key);
                }
                else if (!change.Value && held.Remove(change.Key))
                {
                    up.Add(change.Key);
                }
            }
            pending.Clear();
            tap = tapPending;
            tapPending = false;
        }
    }
}
