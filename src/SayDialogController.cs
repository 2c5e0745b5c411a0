/*
 * On enable, gives the bubble an x scale with the same sign as its parent's so text is not
 * mirrored. With a parent at -1 and a base of 0.5, the local scale becomes -0.5, and the world
 * scale stays +0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class SayDialogController : MonoBehaviour
{
    public SayDialogs sayDialogs;

    private void OnEnable()
    {
        float baseScale = Mathf.Abs(transform.localScale.x);
        transform.SetLocalScaleX(transform.parent.localScale.x > 0 ? baseScale : -baseScale);
    }
}
