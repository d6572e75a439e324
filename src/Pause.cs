/*
 * Holds one static pause flag shared by all scripts, initially false.
 */
using UnityEngine;


public class Pause : MonoBehaviour
{



	public static bool isPaused = false;
}
