// Stand-in for Unity's Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField]
        bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (value)
                {
                    Host.Activate(gameObject);
                }
                else if (enabledCalled)
                {
                    enabledCalled = false;
                    Host.Send(this, "OnDisable");
                }
            }
        }
    }
}
