/*
 * Every frame, copies scale onto the x and y of shadow's local scale, keeping z at 1.
 */
using UnityEngine;

public class BlackShadow : MonoBehaviour
{
    public Transform black;
    public Transform shadow;
    public float scale = 1;

    public void Update()
    {
        shadow.localScale = new Vector3(scale, scale, 1);
    }
}
