// Stand-in for Unity's UnityEvent: listeners added in code, and persistent calls (an object and a
// method name, as the inspector sets them) that the host adds; both called in order.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        public object argument;
    }

    [Serializable]
    public class UnityEventBase
    {
        public List<PersistentCall> calls = new List<PersistentCall>();

        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            calls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        protected void InvokePersistent(object arg)
        {
            foreach (var call in calls.ToArray())
            {
                var m = Host.FindMethod(call.target.GetType(), call.method);
                m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new[] { call.argument ?? arg });
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized]
        private List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }

    [Serializable]
    public class UnityEvent<T> : UnityEventBase
    {
        [NonSerialized]
        private List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke(T arg)
        {
            InvokePersistent(arg);
            foreach (var call in listeners.ToArray())
            {
                call(arg);
            }
        }
    }
}
