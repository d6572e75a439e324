// Stand-in for Unity's EventSystem: the current one, its selected object, and a raycast over the
// active raycast-target UI graphics with the plainest rectangle test (there is no layout engine).
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (Graphic g in FindObjectsOfType<Graphic>())
            {
                Vector3 centre = g.transform.position;
                if (g.enabled && g.raycastTarget
                    && System.Math.Abs(eventData.position.x - centre.x) <= g.size.x / 2f
                    && System.Math.Abs(eventData.position.y - centre.y) <= g.size.y / 2f)
                {
                    raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
                }
            }
        }
    }
}
