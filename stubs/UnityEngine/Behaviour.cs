// Stand-in for Unity's Behaviour: a component that can be enabled; enabling runs OnEnable/OnDisable
// while its object is active.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value != isEnabled)
                {
                    isEnabled = value;
                    Host.EnabledChanged(this);
                }
            }
        }
    }
}
