// Stand-in for Unity UI's LayoutElement.
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
        public float preferredWidth = -1;
    }
}
