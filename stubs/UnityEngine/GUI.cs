// Stand-in for Unity's immediate-mode GUI: a label is drawn nowhere.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
