/*
 * Holds one shared static coin total, starting at 5000.
 */
using UnityEngine;

public class Coins : MonoBehaviour {
    public static int totalCoins = 5000;
}
