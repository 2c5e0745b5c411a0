// Stand-in for Easy Touch Controls' joystick: the host's input sets its horizontal axis.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public bool activated = true;
    public float axisX;
}
