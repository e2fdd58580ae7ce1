// Stands in for the Unity engine: UnityEngine.Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                enabledFlag = value;
                if (owner != null) Lifecycle.RefreshComponent(this);
            }
        }
    }
}
