// Stand-in for Unity's GUIStyle: its values are stored.
namespace UnityEngine
{
    public class GUIStyle
    {
        public class State
        {
            public Color textColor;
        }

        public TextAnchor alignment;
        public int fontSize;
        public State normal = new State();
    }
}
