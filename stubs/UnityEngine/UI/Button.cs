// Stand-in for Unity UI's Button: the host's tap invokes onClick, whose persistent calls are the
// bindings that a prefab holds.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
