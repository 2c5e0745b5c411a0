// Stand-in for Unity's Component: the GameObject it sits on and the lookups through it.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized]
        internal GameObject gameObjectValue;
        [NonSerialized]
        internal bool awoken;
        [NonSerialized]
        internal bool enabledCalled;
        [NonSerialized]
        internal bool started;

        public GameObject gameObject
        {
            get { return gameObjectValue; }
        }

        public Transform transform
        {
            get { return gameObjectValue.transform; }
        }

        public override string name
        {
            get { return gameObjectValue.name; }
            set { gameObjectValue.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObjectValue.GetComponentInParent<T>();
        }
    }
}
