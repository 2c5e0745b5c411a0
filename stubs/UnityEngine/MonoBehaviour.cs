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

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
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

        public void StopAllCoroutines()
        {
            foreach (var c in Host.coroutines)
            {
                if (c.owner == this)
                {
                    c.done = true;
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Host.Send(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
