// Stand-in for Unity's AndroidJavaObject: Call invokes the stand-in's own method of that name
// with the arguments (the Java side lives in stubs/Android).
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new MissingMethodException(GetType().Name, methodName);
            }
            method.Invoke(this, args);
        }
    }
}
