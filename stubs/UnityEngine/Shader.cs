// Stand-in for Unity's Shader: a placeholder that says whether it is supported.
namespace UnityEngine
{
    public class Shader : Object
    {
        public bool isSupported = true;
    }
}
