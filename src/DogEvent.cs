/*
 * Exposes a Bark callback that OnBark fires when one is assigned.
 */
using UnityEngine;

//狗事件
public class DogEvent : RoleEvent
{
    public System.Action Bark;
    public void OnBark()
    {
        Bark?.Invoke();
    }
}
