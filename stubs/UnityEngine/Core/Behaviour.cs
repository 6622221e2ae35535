// Stand-in for the Unity engine: Behaviour (enabled flag driving OnEnable/OnDisable).
namespace UnityEngine
{
    public class Behaviour : Component
    {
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
                if ((object)owner != null)
                {
                    EngineLoop.RefreshComponent(this);
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && (object)owner != null && owner.activeInHierarchy && !destroyed;

        internal void SetEnabledSilently(bool value)
        {
            enabledValue = value;
        }
    }
}
