using UnityEngine;

public class StoreScript : MonoBehaviour
{
	/// <summary>
	/// Where the store was opened from, e.g. "home_screen" or "out_of_coins_popup". Set by the
	/// caller before the Store scene loads.
	/// </summary>
	public static string IAP_Source;
}
