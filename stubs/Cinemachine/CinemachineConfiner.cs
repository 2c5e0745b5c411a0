// Stand-in for Cinemachine's confiner: the virtual camera stays inside this shape's bounds.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider2D m_BoundingShape2D;
    }
}
