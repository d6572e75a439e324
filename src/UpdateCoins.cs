/*
 * Shows StoreConstants.totalCoins in this object's Text, writing it on enable and on each
 * OnCoinsUpdated event. OnDisable unsubscribes, so disabled displays stop receiving updates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UpdateCoins : MonoBehaviour
{
    void OnEnable()
    {
        gameObject.GetComponent<Text>().text = StoreConstants.totalCoins.ToString();
        StoreConstants.OnCoinsUpdated += UpdateCoinsValue;
    }

    void UpdateCoinsValue()
    {
        gameObject.GetComponent<Text>().text = StoreConstants.totalCoins.ToString();
        Debug.Log("Coins Updated!!");
    }

    void OnDisable()
    {
        StoreConstants.OnCoinsUpdated -= UpdateCoinsValue;
    }
}
