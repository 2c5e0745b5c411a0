// Stand-in for Unity's Font: a placeholder with a name.
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
