using System;
using UnityEngine;

/// <summary>
/// Animation events call OnComplete to hand the end of a clip to its owner.
/// </summary>
public class AnimEvent : MonoBehaviour
{
    public Action Complete;

    public void OnComplete()
    {
        Complete?.Invoke();
    }
}
