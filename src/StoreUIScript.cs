using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Store scene's panel, loaded additively over the scene that opened it. It opens on the tab
/// that showStore names and CloseStore unloads it again.
/// </summary>
public class StoreUIScript : MonoBehaviour
{
	/// <summary>
	/// "coins" or "moves", set by the caller before the Store scene loads.
	/// </summary>
	public static string showStore;
	public static StoreUIScript storeUIScript;

	public GameObject coinsTab;
	public GameObject movesTab;

	void Awake()
	{
		storeUIScript = this;
	}

	void Start()
	{
		// Only the moves tab is asked for by name; anything else opens on coins.
		movesTab.SetActive(showStore == "moves");
		coinsTab.SetActive(showStore != "moves");
	}

	void OnDestroy()
	{
		if (storeUIScript == this)
		{
			storeUIScript = null;
		}
	}

	public void CloseStore()
	{
		GameConstants.isStoreLoaded = false;
		SceneManager.UnloadSceneAsync("Store");
	}
}
