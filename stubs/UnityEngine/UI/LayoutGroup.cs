// Stand-in for Unity UI's LayoutGroup: the padding is stored.
namespace UnityEngine.UI
{
    public class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding = new RectOffset();
    }
}
