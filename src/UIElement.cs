/*
 * Holds a component name and a class name, the latter defaulting to GameObject.
 */
using UnityEngine;

public class UIElement : MonoBehaviour
{
    public string ComponentName;
    public string ComponentClassName = "GameObject";
}
