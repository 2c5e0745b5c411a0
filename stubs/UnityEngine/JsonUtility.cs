// Stand-in for Unity's JsonUtility: public and [SerializeField] fields to and from JSON; FromJson
// throws on malformed text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // With NonPublic, GetFields does not return private fields declared in base classes,
            // so an inherited private [SerializeField] field is skipped here, though Unity
            // serializes it. Readonly fields are kept here, while Unity leaves them out.
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), true))
                {
                    yield return f;
                }
            }
        }

        public static string ToJson(object obj)
        {
            return obj == null ? "" : ToNode(obj).ToJsonString();
        }

        static JsonNode ToNode(object value)
        {
            if (value == null)
            {
                return null;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || value is string)
            {
                return JsonSerializer.SerializeToNode(value, type);
            }
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt32(value));
            }
            if (value is IList list)
            {
                var array = new JsonArray();
                foreach (var item in list)
                {
                    array.Add(ToNode(item));
                }
                return array;
            }
            // Any other object is written field by field whether or not its class is marked
            // [Serializable]. Unity writes a nested plain class only when it carries that
            // attribute.
            var node = new JsonObject();
            foreach (var f in Fields(type))
            {
                node[f.Name] = ToNode(f.GetValue(value));
            }
            return node;
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            JsonNode node = JsonNode.Parse(json);
            if (!(node is JsonObject))
            {
                throw new ArgumentException("JSON must represent an object type.");
            }
            return (T)FromNode(node, typeof(T));
        }

        static object FromNode(JsonNode node, Type type)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return node.GetValue<string>();
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<int>());
            }
            if (type.IsPrimitive)
            {
                return node.Deserialize(type);
            }
            if (type.IsArray)
            {
                var items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    array.SetValue(FromNode(items[i], type.GetElementType()), i);
                }
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in node.AsArray())
                {
                    list.Add(FromNode(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            object obj = Activator.CreateInstance(type);
            JsonObject fields = node.AsObject();
            foreach (var f in Fields(type))
            {
                if (fields.TryGetPropertyValue(f.Name, out var value))
                {
                    f.SetValue(obj, FromNode(value, f.FieldType));
                }
            }
            return obj;
        }
    }
}
