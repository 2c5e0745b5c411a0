// Stand-in for Easy Touch Controls' input: the horizontal axis of the active joystick, 0 when
// none is activated.
using UnityEngine;

public static class ETCInput
{
    public static float GetAxis(string axisName)
    {
        foreach (var joystick in Object.FindObjectsOfType<ETCJoystick>())
        {
            if (joystick.activated && axisName == "Horizontal")
            {
                return joystick.axisX;
            }
        }
        return 0;
    }
}
