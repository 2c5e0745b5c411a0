using System;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Unity事件
/// </summary>
public class UtilsUnityEvent
{
    /// <summary>
	/// 字符串参数的UnityEvent
	/// </summary>
    [Serializable]
    public class UnityEventString : UnityEvent<string>
    {

    }
}
