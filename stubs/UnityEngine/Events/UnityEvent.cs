// Stand-in for Unity's UnityEvent: persistent calls (an object and a method name, as the
// inspector sets them) that the host adds, called in order. UnityEvent<T> is only a type here.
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
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke()
        {
            foreach (var call in calls.ToArray())
            {
                var m = Host.FindMethod(call.target.GetType(), call.method);
                m.Invoke(call.target, m.GetParameters().Length == 0 ? null : new[] { call.argument });
            }
        }
    }

    [Serializable]
    public class UnityEvent<T> : UnityEventBase
    {
    }
}
