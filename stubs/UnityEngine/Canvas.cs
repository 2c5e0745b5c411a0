// Stand-in for Unity's Canvas: its sorting values are stored.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }
}
