// Stand-in for Unity's PolygonCollider2D, taken as the bounding box of its points.
using System.Linq;

namespace UnityEngine
{
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override Bounds LocalBounds
        {
            get
            {
                if (points.Length == 0)
                {
                    return base.LocalBounds;
                }
                var min = new Vector3(points.Min(p => p.x), points.Min(p => p.y));
                var max = new Vector3(points.Max(p => p.x), points.Max(p => p.y));
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }
}
