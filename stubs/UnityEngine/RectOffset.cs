// Stand-in for Unity's RectOffset.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
    }
}
