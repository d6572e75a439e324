/*
 * Mirrors StoreConstants.totalMoves into this object's Text on enable and on each OnMovesUpdated
 * event. It unsubscribes in OnDisable, so only enabled displays listen.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateMoves : MonoBehaviour
{
    void OnEnable()
    {
        gameObject.GetComponent<Text>().text = StoreConstants.totalMoves.ToString();
        StoreConstants.OnMovesUpdated += UpdateMovesValue;
    }

    void UpdateMovesValue()
    {
        gameObject.GetComponent<Text>().text = StoreConstants.totalMoves.ToString();
    }

    void OnDisable()
    {
        StoreConstants.OnMovesUpdated -= UpdateMovesValue;
    }
}
