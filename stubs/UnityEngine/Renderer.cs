// Stand-in for Unity's Renderer: nothing is drawn; enabled is kept.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
