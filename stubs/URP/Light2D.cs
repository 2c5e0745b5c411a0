// Stand-in for the Universal Render Pipeline's Light2D: an empty component.
using UnityEngine;

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
    }
}
