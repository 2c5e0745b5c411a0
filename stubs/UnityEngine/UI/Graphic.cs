// Stand-in for Unity UI's Graphic: colour and raycast target are stored.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget = true;
    }
}
