/*
 * Shows and hides accessory sprites on slot objects that each need a SpriteRenderer. Adding looks
 * up a sprite by name and puts it in a slot, slot 0 by default; removing clears the sprite and
 * disables the renderer.
 */
using UnityEngine;

public class CharacterAccessories : MonoBehaviour {

	public GameObject[] accessoriesGameObject; 
	public Sprite[] accessories;

	public void AddAccessory(string accessoryName){
		int accessoryNum = 0;
		// The scan never stops early, so the last exact or partial match wins, and with no match
		// accessories[0] is used. Example: "hat" matches both "hat" and "tophat", and the later
		// one is chosen.
		for(int i = 0 ; i < accessories.Length; i++){
			if(accessories[i].name == accessoryName || accessories[i].name.Contains(accessoryName)){
				accessoryNum = i;
			}
		}
		
		if (accessoriesGameObject [0] != null) {
			SpriteRenderer render = accessoriesGameObject [0].GetComponent<SpriteRenderer> ();
			render.enabled = true;
			render.sprite = accessories [accessoryNum];
		}
	}

	public void AddAccessory(int order,string accessoryName){

		int accessoryNum = 0;
		for(int i = 0 ; i < accessories.Length; i++){
			if(accessories[i].name == accessoryName || accessories[i].name.Contains(accessoryName)){
				accessoryNum = i;
			}
		}

		// order must be a valid index into accessoriesGameObject; a null slot is skipped, not
		// filled.
		if (accessoriesGameObject [order] != null) {
			SpriteRenderer render = accessoriesGameObject [order].GetComponent<SpriteRenderer> ();
			render.enabled = true;
			render.sprite = accessories [accessoryNum];
		}
	}

	public void RemoveAccessory(int order){
		if (accessoriesGameObject [order] != null) {
			SpriteRenderer render = accessoriesGameObject [order].GetComponent<SpriteRenderer> ();
			render.sprite = null;
			render.enabled = false;
		}
	}

	public void RemoveAllAccessories(){
		if (accessoriesGameObject != null) {
			foreach (GameObject obj in accessoriesGameObject) {
				// Empty slots are skipped, as in the single-slot methods; the others must carry a
				// SpriteRenderer.
				if (obj == null) continue;
				SpriteRenderer render = obj.GetComponent<SpriteRenderer> ();
				render.sprite = null;
				render.enabled = false;
			}
		}
	}
}
