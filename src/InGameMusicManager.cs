/*
 * Chooses background music by chapter and starts it half a second after Start; volume follows the
 * saved "ingamesound" setting, and the clip depends on how many audioclips there are.
 */
using System.Collections;
using UnityEngine;

public class InGameMusicManager : MonoBehaviour {
	
	AudioSource musicManager;
	public AudioClip[] audioclips;
	void Start () {


		musicManager = GetComponent<AudioSource> ();
		// Without a saved setting the volume stays as the AudioSource has it.
		if (PlayerPrefs.HasKey ("ingamesound")) {
			if (PlayerPrefs.GetString ("ingamesound") == "on") {
				musicManager.volume = 1;
			} else {
				musicManager.volume = 0;
			}

		}
		if (audioclips.Length > 0) {
			if (audioclips.Length == 1) {
				musicManager.clip = audioclips [0];
			} else if (audioclips.Length == 2) {
				if (GameConstants.currentChapterNumber % 2 == 0) {
					musicManager.clip = audioclips [0];
				} else {
					musicManager.clip = audioclips [1];
				}
			} else if (audioclips.Length == 3) {
				// Even chapters are tested first, so chapter 6 gets clip 1, chapter 9 gets clip 2
				// and chapter 5 gets clip 0.
				if (GameConstants.currentChapterNumber % 2 == 0) {
					musicManager.clip = audioclips [1];
				} else if (GameConstants.currentChapterNumber % 3 == 0) {
					musicManager.clip = audioclips [2];
				} else {
					musicManager.clip = audioclips [0];
				}
			}
		}

		StartCoroutine (PlaySound ());
	}

	IEnumerator PlaySound(){
		yield return new WaitForSeconds (0.5f);
		musicManager.Play ();
	}
}
