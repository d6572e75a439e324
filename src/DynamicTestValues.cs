/*
 * Holds static values for unlock thresholds, read through the class rather than through an
 * instance.
 */
using UnityEngine;

public class DynamicTestValues : MonoBehaviour
{
    // Dialog Unlock
    public static int DialogUnlockValue = 70;

    // Dress Unlock
    public static int[] DressUnlockValues = {50, 100};

    public static int GetDressUnlockValue(int option)
    {
        if (option <= DressUnlockValues.Length)
        {
            // Options count from one: option 2 reads index 1 and returns 100, and option 3 returns
            // 0.
            return DressUnlockValues[option - 1];
        }

        return 0;
    }
}
