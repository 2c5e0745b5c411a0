// Stand-in for Unity's ContactFilter2D: its values are stored.
namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public bool useTriggers;
    }
}
