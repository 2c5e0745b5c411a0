// Stand-in for Unity's RaycastHit2D: true when something was hit.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
