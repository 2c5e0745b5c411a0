/*
 * Forwards a UI click to actEvent at most once per enable; OnAct invokes actEvent directly and
 * ignores that guard.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class Act : MonoBehaviour, IPointerClickHandler
{
    public UnityEvent actEvent;
    private bool isOn;

    private void OnEnable()
    {
        // Re-arming here means the object must be disabled and enabled again before a second click
        // can fire.
        isOn = false;
    }

    public void OnAct()
    {
        actEvent?.Invoke();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (isOn)
        {
            return;
        }
        isOn = true;
        actEvent?.Invoke();
    }
}
