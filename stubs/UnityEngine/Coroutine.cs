// Stand-in for Unity's coroutines: a Coroutine runs its IEnumerator (and nested ones) and resumes
// on the yields that the frame loop knows.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Time,
            Fixed,
            EndOfFrame,
            Other,
        }

        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal float until;
        int frame;
        Coroutine other;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator routine)
        {
            return stack.Contains(routine);
        }

        internal bool Ready(Wait stage)
        {
            if (done)
            {
                return false;
            }
            switch (wait)
            {
                case Wait.Frame:
                    return stage == Wait.Frame && frame < Time.frameCount;
                case Wait.Time:
                    return stage == Wait.Frame && frame < Time.frameCount && Time.time >= until - 0.0001f;
                case Wait.Other:
                    return stage == Wait.Frame && other.done;
                default:
                    return stage == wait;
            }
        }

        /// <summary>
        /// Runs the routine until its next yield, or to its end.
        /// </summary>
        internal void Step()
        {
            while (!done)
            {
                if (!owner || !owner.gameObject.activeInHierarchy)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    done = true;
                    Host.Error(e);
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                    }
                    continue;
                }
                object current = top.Current;
                frame = Time.frameCount;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (current is Coroutine c)
                {
                    if (c.done)
                    {
                        continue;
                    }
                    other = c;
                    wait = Wait.Other;
                }
                else if (current is WaitForSeconds w)
                {
                    wait = Wait.Time;
                    until = Time.time + w.seconds;
                }
                else if (current is WaitForFixedUpdate)
                {
                    wait = Wait.Fixed;
                }
                else if (current is WaitForEndOfFrame)
                {
                    wait = Wait.EndOfFrame;
                }
                else
                {
                    wait = Wait.Frame;
                }
                return;
            }
        }
    }
}
