// Stand-in for Unity's Transform: the hierarchy and positions, with no rotation (world position is
// the parent's position plus the parent's lossy scale times the local position).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        [SerializeField]
        Vector3 localPositionValue;
        [SerializeField]
        Vector3 localScaleValue = Vector3.one;
        /// <summary>
        /// This is only stored: no position here reads it. In Unity, the rotation it sets turns the
        /// children's positions.
        /// </summary>
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPositionValue); }
            set { localPositionValue = parentValue == null ? value : Divide(value - parentValue.position, parentValue.lossyScale); }
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (parentValue == newParent)
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            Vector3 scale = lossyScale;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                // Unity also keeps the world rotation when worldPositionStays is true; this stub
                // restores only position and scale.
                localScaleValue = newParent == null ? scale : Divide(scale, newParent.lossyScale);
            }
            if (wasActive && !gameObject.activeInHierarchy)
            {
                Host.Deactivate(gameObject);
            }
            Host.Activate(gameObject);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                current = current.children.Find(c => c.gameObject.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }
    }
}
