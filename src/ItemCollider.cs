/*
 * Invokes collEvent whenever any 2D collider enters this trigger, with no check on what it is.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 无交互的触碰触发
/// </summary>
public class ItemCollider : MonoBehaviour
{
    public UnityEvent collEvent;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        collEvent?.Invoke();
    }
}
