// Stand-in for Unity's Sprite: a blank placeholder with a name.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
