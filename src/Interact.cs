/*
 * Abstract base for anything the chapter can trigger: each subclass sets type in its Awake and
 * does its work in OnAct.
 */
using UnityEngine;

public abstract class Interact : MonoBehaviour
{
    [HideInInspector]
    public InteractType type;
    public abstract void OnAct();
}
