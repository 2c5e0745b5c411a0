// Stand-in for Cinemachine's framing transposer: its values are stored; the virtual camera
// follows with the tracked offset.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineFramingTransposer : MonoBehaviour
    {
        public Vector3 m_TrackedObjectOffset;
        public float m_ScreenX = 0.5f;
        public float m_ScreenY = 0.5f;
        public float m_DeadZoneWidth;
        public float m_DeadZoneHeight;
        public float m_CameraDistance = 10;
    }
}
