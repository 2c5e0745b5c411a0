// Stand-in for Unity's LayerMask: layer names are set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>
        /// Starts empty, so even "Default", which Unity names as layer 0, gives -1 until SetName is
        /// called.
        /// </summary>
        internal static readonly Dictionary<string, int> names = new Dictionary<string, int>();

        public static void SetName(int layer, string name)
        {
            names[name] = layer;
        }

        public static int NameToLayer(string layerName)
        {
            return names.TryGetValue(layerName, out var layer) ? layer : -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
