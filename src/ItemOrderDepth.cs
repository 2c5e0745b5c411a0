/*
 * Sets the sorting order or sorting layer of _sr from an int argument, and does nothing when no
 * renderer is assigned.
 */
using UnityEngine;

//调整深度
public class ItemOrderDepth : MonoBehaviour
{
    public SpriteRenderer _sr;

    public void ChangeDepth(int _depth)
    {
        if (_sr == null)
        {
            return;
        }
        _sr.sortingOrder = _depth;
    }

    public void ChangeLayer(int _layer)
    {
        if (_sr == null)
        {
            return;
        }
        _sr.sortingLayerID = _layer;
    }
}
