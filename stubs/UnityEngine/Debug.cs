// Stand-in for Unity's Debug: messages are printed as they are, through Host.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log(Convert.ToString(message));
        }

        public static void LogWarning(object message)
        {
            Host.Log(Convert.ToString(message));
        }

        public static void LogError(object message)
        {
            Host.Log(Convert.ToString(message));
        }
    }
}
