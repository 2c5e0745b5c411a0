/*
 * Scrolls the object along _moveDir in units per second, and snaps world x back to 0 once it
 * passes _limit.
 */
using UnityEngine;

//无限循环移动
public class ItemInfinite : MonoBehaviour
{
    public float _limit;
    public Vector2 _moveDir;
    private void Update()
    {
        transform.position += new Vector3(_moveDir.x, _moveDir.y, 0) * Time.deltaTime;
        // Only the positive x bound is checked, so motion to the left or purely vertical motion
        // never wraps.
        if (transform.position.x > _limit)
        {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
    }
}
