/*
 * Passes calls to OnComplete on to whatever Action is assigned to onComplete, and does nothing
 * when none is set.
 */
using System;
using UnityEngine;

public class MonstersEffEvent : MonoBehaviour
{
    public Action onComplete;

    public void OnComplete(){
        onComplete?.Invoke();
    }
}
