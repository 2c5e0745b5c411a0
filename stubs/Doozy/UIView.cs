// Stand-in for Doozy's UIView: Show activates the form's object, Hide deactivates it; each is
// printed.
using UnityEngine;

namespace Doozy.Engine.UI
{
    public class UIView : MonoBehaviour
    {
        public void Show()
        {
            Host.Log("view " + gameObject.name + ": show");
            gameObject.SetActive(true);
        }

        public void Hide(bool instantly = false)
        {
            Host.Log("view " + gameObject.name + ": hide");
            gameObject.SetActive(false);
        }
    }
}
