/*
 * Invokes actions of zero to four arguments only when the delegate is non-null, so callers can
 * fire optional callbacks without a null check; a null action does nothing.
 */
using System;

public class UtilsEvent
{
    public static void Execute(Action action)
    {
        action?.Invoke();
    }

    public static void Execute<T>(Action<T> action, T param)
    {
        action?.Invoke(param);
    }

    public static void Execute<T1, T2>(Action<T1, T2> action, T1 param1, T2 param2)
    {
        action?.Invoke(param1, param2);
    }

    public static void Execute<T1, T2, T3>(Action<T1, T2, T3> action, T1 param1, T2 param2, T3 param3)
    {
        action?.Invoke(param1, param2, param3);
    }

    public static void Execute<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 param1, T2 param2, T3 param3, T4 param4)
    {
        action?.Invoke(param1, param2, param3, param4);
    }
}
