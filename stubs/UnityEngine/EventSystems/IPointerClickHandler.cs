// Stand-in for Unity's IPointerClickHandler: the host's tap calls it.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
