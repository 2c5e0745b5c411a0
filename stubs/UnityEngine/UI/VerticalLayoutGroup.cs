// Stand-in for Unity UI's VerticalLayoutGroup.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : LayoutGroup
    {
    }
}
