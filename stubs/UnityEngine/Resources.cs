// Stand-in for Unity's Resources: what the host registered (prefabs, clips, atlases) and, for
// TextAsset, the files under the app's Resources/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Registers an asset under its path; a GameObject becomes a prefab that never runs.
        /// </summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                Host.Deactivate(go);
                go.asset = true;
            }
            assets[path] = asset;
        }

        internal static void Clear()
        {
            assets.Clear();
        }

        public static Object Load(string path)
        {
            return Load<Object>(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out var asset) && asset is T found)
            {
                return found;
            }
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
                if (file != null)
                {
                    return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.Where(kv => kv.Key.StartsWith(path + "/") && kv.Value is T).Select(kv => (T)kv.Value).ToArray();
        }
    }
}
