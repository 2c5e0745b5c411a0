/*
 * Relays the end of an animation, reported through OnCompleted, to whatever callback was set on
 * completedAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemEvent : MonoBehaviour
{
    public Animator anim;
    public Action completedAction;
    
    //动画结束
    public void OnCompleted()
    {
        completedAction?.Invoke();
    }

    private IEnumerator OnStop(float _stop)
    {
        anim.speed = 0;
        yield return new WaitForSeconds(_stop);
        anim.speed = 1;
    }
}
