// Stand-in for Unity's Screen: 1920x1080 unless the host sets it.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }
}
