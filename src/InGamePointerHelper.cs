/*
 * Static pointer checks for input code that must tell UI touches from game touches: one raycasts
 * the current EventSystem at the mouse position, the other tests the selected object's names.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGamePointerHelper : MonoBehaviour
{
	public static bool IsPointerOverUIObject() {
		
		UnityEngine.EventSystems.PointerEventData eventDataCurrentPosition = new
			UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(UnityEngine.Input.mousePosition.x,
			UnityEngine.Input.mousePosition.y);
		
		List<UnityEngine.EventSystems.RaycastResult> results = new List<UnityEngine.EventSystems.RaycastResult>();
		UnityEngine.EventSystems.EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		// True on any raycast hit at that position, whatever object it struck.
		return results.Count > 0;
		
		
	}

	public static bool isPointerOverPauseItems(){
		if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null) {
			// A selected object under a parent named Canvas or a root named CanvasOverlay counts
			// as a pause item.
			if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject.transform.parent.name == "Canvas" ||          // checks if this is UI
				UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject.transform.root.name == "CanvasOverlay") { // checks if this is Dialog
				// Names containing "Mobile" are excluded, even under those canvases.
				if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.gameObject.name.Contains ("Mobile")) {
					return false;
				}
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}

}
