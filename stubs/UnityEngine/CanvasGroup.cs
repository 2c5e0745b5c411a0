// Stand-in for Unity's CanvasGroup: its values are stored.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
