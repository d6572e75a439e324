// Stand-in for Unity's UI Graphic: nothing is drawn. size (not a Unity API) is the rectangle,
// centred on the object's position, that the event system's raycast tests.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public Vector2 size = new Vector2(100f, 100f);
    }
}
