// Stand-in for Unity's Material: made from a shader.
namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }
    }
}
