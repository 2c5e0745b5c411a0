// Stand-in for Cinemachine's virtual camera, plain: each LateUpdate it moves to the followed
// target plus the framing transposer's tracked offset, kept inside the confiner's bounds, and
// shakes while an impulse lasts.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;

        public T GetCinemachineComponent<T>() where T : Component
        {
            return GetComponent<T>();
        }

        void LateUpdate()
        {
            Vector3 pos = transform.position;
            if (Follow != null)
            {
                var transposer = GetComponent<CinemachineFramingTransposer>();
                Vector3 target = Follow.position + (transposer != null ? transposer.m_TrackedObjectOffset : Vector3.zero);
                pos = new Vector3(target.x, target.y, pos.z);
            }
            var confiner = GetComponent<CinemachineConfiner>();
            if (confiner != null && confiner.m_BoundingShape2D != null)
            {
                Bounds b = confiner.m_BoundingShape2D.bounds;
                pos = new Vector3(Mathf.Clamp(pos.x, b.min.x, b.max.x), Mathf.Clamp(pos.y, b.min.y, b.max.y), pos.z);
            }
            var impulse = GetComponent<CinemachineCollisionImpulseSource>();
            if (impulse != null && Time.time < impulse.shakeUntil)
            {
                pos.y += Time.frameCount % 2 == 0 ? 0.05f : -0.05f;
            }
            transform.position = pos;
        }
    }
}
