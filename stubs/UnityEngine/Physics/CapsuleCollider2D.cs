// Stand-in for Unity's CapsuleCollider2D, taken as its bounding box.
namespace UnityEngine
{
    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Bounds LocalBounds
        {
            get { return new Bounds(Vector3.zero, size); }
        }
    }
}
