/*
 * Base for components that cache their own Animator on Awake and provide a coroutine Run.
 */
using UnityEngine;

public abstract class AnimationItem : MonoBehaviour
{
    [HideInInspector] public Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }
    
    public abstract System.Collections.IEnumerator Run();
}
