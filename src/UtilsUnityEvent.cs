using System;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// унити евент 
/// </summary>
public class UtilsUnityEvent
{
    /// <summary>
	///ю стринг
	/// </summary>
    [Serializable]
    public class UnityEventString : UnityEvent<string>
    {

    }
}
