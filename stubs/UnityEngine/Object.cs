// Stand-in for Unity's UnityEngine.Object: names, the implicit bool of a missing or destroyed
// object, Instantiate (deep clone of a GameObject hierarchy) and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        DontSave = 52,
    }

    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public HideFlags hideFlags;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                Host.destroyQueue.Add(obj);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Host.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            // Only a GameObject or a component can be copied here; any other object, such as a
            // Material, throws ArgumentException, while Unity clones it.
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            clone.transform.SetParent(parent, worldPositionStays);
            Host.Activate(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform is RectTransform);
            go.activeSelfValue = source.activeSelf;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(component.GetType());
                go.Attach(copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
            {
                GameObject c = CloneTree(child.gameObject, map);
                c.transform.parentValue = go.transform;
                go.transform.children.Add(c.transform);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f))
                    {
                        f.SetValue(to, Repoint(f.GetValue(from), map));
                    }
                }
            }
        }

        // Unity copies public and [SerializeField] fields of serializable types: no delegates,
        // dictionaries or other generic types but List.
        static bool Serialized(FieldInfo f)
        {
            Type type = f.FieldType;
            if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), true))
            {
                return false;
            }
            if (typeof(Delegate).IsAssignableFrom(type) || type.IsInterface)
            {
                return false;
            }
            return !type.IsGenericType || type.GetGenericTypeDefinition() == typeof(List<>);
        }

        static object Repoint(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var inside))
            {
                return inside;
            }
            if (value is IList list && !(value is Array) && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Repoint(item, map));
                }
                return copy;
            }
            if (value is Array array && array.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Repoint(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false) && value.GetType().IsClass && !(value is string))
            {
                object copy = Activator.CreateInstance(value.GetType());
                foreach (var f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (Serialized(f))
                    {
                        f.SetValue(copy, Repoint(f.GetValue(value), map));
                    }
                }
                return copy;
            }
            // Values that reach this line are handed over as they are. An array of elements that
            // are not Objects stays shared with the original. A struct is copied, but the Object
            // references inside it are not repointed. An instance of a class without
            // [Serializable] stays shared with the original. Unity gives the clone its own arrays
            // and repoints references inside structs, and it leaves a field of a class without
            // [Serializable] at its initial value.
            return value;
        }
    }
}
