// Stand-in for Unity's Collider2D: an axis-aligned box from the object's position, the offset,
// the size and the lossy scale.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Bounds LocalBounds
        {
            get { return new Bounds(Vector3.zero, Vector3.zero); }
        }

        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                Vector3 scale = transform.lossyScale;
                Vector3 size = Vector3.Scale(local.size, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 1));
                return new Bounds(transform.position + Vector3.Scale((Vector3)offset + local.center, scale), size);
            }
        }

        public Rigidbody2D attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody2D>(); }
        }
    }
}
