/*
 * Creates an instance from a type name through Type.GetType, allowing non-public parameterless
 * constructors; unknown names return default(T).
 */
using System;
using UnityEngine;

public static class UtilsReflection
{
    /// <summary>
    /// 根据反射创建实例
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="path"></param>
    /// <returns></returns>
    public static T CreateInstance<T>(string path)
    {
        var t = Type.GetType(path);
        if (t == null) return default(T);

        var obj = Activator.CreateInstance(t, true);
        return (T)obj;
    }

  
}
