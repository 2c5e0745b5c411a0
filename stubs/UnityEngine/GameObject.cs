// Stand-in for Unity's GameObject: active state, layer, components and lookups by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool asset;
        public int layer;

        public GameObject(string name, params Type[] types) : this(name, types.Contains(typeof(RectTransform)))
        {
            foreach (var type in types)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Attach(rect ? new RectTransform() : new Transform());
            Host.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        internal bool InAsset
        {
            get { return asset || transform.parent != null && transform.parent.gameObject.InAsset; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || asset || !activeSelfValue)
                {
                    return false;
                }
                Transform parent = transform.parent;
                // While Host.Build is running, every root counts as inactive, and so does
                // everything under it. Until the build ends, Find and any lookup that skips
                // inactive objects (such as GetComponentsInChildren without includeInactive) find
                // nothing.
                return parent == null ? !Host.Building : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            if (value)
            {
                activeSelfValue = true;
                Host.Activate(this);
            }
            else
            {
                Host.Deactivate(this);
                activeSelfValue = false;
            }
        }

        internal void Attach(Component component)
        {
            component.gameObjectValue = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.type) == null)
                {
                    AddComponent(require.type);
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Host.Activate(this);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            if (type == null)
            {
                return null;
            }
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray())
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour here; one that returns an
        /// IEnumerator is started as a coroutine, as animation events do.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A name that no component here defines is skipped without a word. Unity's
            // SendMessage, by default, logs an error when it finds no receiver.
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                Host.Send(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// Only an exact whole name matches here. Unity also reads a name containing '/' as a path
        /// down the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }
}
