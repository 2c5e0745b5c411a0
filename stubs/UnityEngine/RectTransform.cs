// Stand-in for Unity's RectTransform: anchored position (the local x and y), size and the edge
// helpers, with the rect taken from the size.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical,
        }

        public enum Edge
        {
            Left,
            Right,
            Bottom,
        }

        public Vector2 sizeDelta;
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            // Taken as centred on the object with size sizeDelta; in Unity the rect follows the
            // pivot, and sizeDelta is the size only when the anchors meet.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            bool horizontal = edge == Edge.Left || edge == Edge.Right;
            SetSizeWithCurrentAnchors(horizontal ? Axis.Horizontal : Axis.Vertical, size);
            Vector2 parentSize = parent is RectTransform p ? p.sizeDelta : Vector2.zero;
            float sign = edge == Edge.Left || edge == Edge.Bottom ? -1 : 1;
            float offset = sign * ((horizontal ? parentSize.x : parentSize.y) / 2 - inset - size / 2);
            anchoredPosition = horizontal ? new Vector2(offset, anchoredPosition.y) : new Vector2(anchoredPosition.x, offset);
        }
    }
}
