// Stand-in for Unity UI's Text.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField]
        protected string m_Text = "";
        public Font font;
        public int fontSize = 14;
        public float lineSpacing = 1;

        public virtual string text
        {
            get { return m_Text; }
            // This stub stores null as given; Unity's Text keeps an empty string instead and marks
            // the graphic for a rebuild.
            set { m_Text = value; }
        }
    }
}
