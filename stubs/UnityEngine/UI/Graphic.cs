// Stand-in for Unity UI's Graphic: colour and raycast target are stored.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;
        public bool raycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
