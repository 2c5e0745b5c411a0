// Stand-in for Unity's RectOffset.
using System;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
    }
}
