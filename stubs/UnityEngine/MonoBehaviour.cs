// Stand-in for Unity's MonoBehaviour: coroutines; its message methods (Awake, Start, Update...)
// are found and called by the frame loop in Host.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Host.coroutines)
            {
                if (c.owner == this && c.Runs(routine))
                {
                    c.done = true;
                }
            }
        }
    }
}
