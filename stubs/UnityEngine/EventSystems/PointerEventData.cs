// Stand-in for Unity's PointerEventData: where the pointer is.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
