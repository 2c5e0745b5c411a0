// Stand-in for Unity's SpriteRenderer: its values are stored, nothing is drawn.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public int sortingOrder;
        public int sortingLayerID;
    }
}
