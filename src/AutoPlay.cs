/*
 * Switches automatic dialogue advance on or off for each SayDialogEdit on each Flowchart in the
 * scene by toggling waitForClick and adding or stripping a fixed wait-tag suffix on storyText.
 */
using UnityEngine;
using Fungus;

public class AutoPlay : MonoBehaviour {

	public void StartAutoPlay(){
		Flowchart[] objects = FindObjectsOfType<Flowchart> ();
		foreach (Flowchart fc in objects) {
			SayDialogEdit[] comps = fc.GetComponents<SayDialogEdit> ();
			foreach (SayDialogEdit comp in comps) {
				comp.waitForClick = false;
				comp.storyText = comp.storyText + " {w}{w=0.5}";
			}
		}

	}

	public void StopAutoPlay(){
		Flowchart[] objects = FindObjectsOfType<Flowchart> ();
		foreach (Flowchart fc in objects) {
			SayDialogEdit[] comps = fc.GetComponents<SayDialogEdit> ();
			foreach (SayDialogEdit comp in comps) {
				comp.waitForClick = true;
				string remove = " {w}{w=0.5}";
				// Replace removes every copy of the suffix, so repeated StartAutoPlay calls are
				// all undone at once.
				comp.storyText = comp.storyText.Replace (remove, "");
			}
		}
		
	}
}
