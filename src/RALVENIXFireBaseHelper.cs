/*
 * Wraps Firebase Analytics logging and batches parameter calls into whole events, using static
 * state shared by both parameter overloads. Consecutive calls with the same category and new
 * parameter names accumulate. A repeated name or a different category sends the buffered event and
 * starts a new one, so the latest event stays unsent until a later call. spendVirtualCurrency logs
 * four parameters through this buffer while moving the coin balances in StoreConstants.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Firebase.Analytics;

public class RALVENIXFireBaseHelper : MonoBehaviour {

	private static string currentEvent = String.Empty;
	private static List<Parameter> listOfParams = new List<Parameter>();
	private static List<string> paramNames = new List<string>();

	public static void StartSession()
	{
		
	}

	/// <summary>
	/// Properties come as alternating name and value. An odd count sends properties[i + 1] out of
	/// range, and a repeated name makes Dictionary.Add throw.
	/// </summary>
	public static void LogRichEvent(string eventName, params string[] properties)
    {
        var parameters = new Dictionary<string, string>();

        if (properties.Length > 0)
        {
            for (int i = 0; i < properties.Length; i += 2)
            {
                parameters.Add(properties[i], properties[i + 1]);
            }
        }
    }

	public static void LogEvent () {
		FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);    
	}

	public static void LogFireBaseEvent(string eventCategory)
	{
		// Sends an event with no parameters at once, outside the buffer.
		FirebaseAnalytics.LogEvent(eventCategory);
	}

	public static void spendVirtualCurrency(int coinToUnlock, string itemName)
	{
		LogFireBaseEvent("spend_virtual_currency",
			"item_name", itemName);

		// Bought coins pay when they cover at least 80 percent of the cost. For a cost of 100 with
		// 90 bought, 10 comes from earned and bought drops to 0. With 70 bought, all 100 comes
		// from earned and bought stays at 70.
		if(StoreConstants.boughtCoins >= coinToUnlock*0.8)
		{
			LogFireBaseEvent("spend_virtual_currency", 
				"coin_source", "bought");
            // Bought coins short of the cost are used up, and earned coins pay the rest.
            StoreConstants.earnedCoins -= Math.Max(0, coinToUnlock - StoreConstants.boughtCoins);
            StoreConstants.boughtCoins = Math.Max(0, StoreConstants.boughtCoins - coinToUnlock);
		}
		else 
		{
			LogFireBaseEvent("spend_virtual_currency", 
				"coin_source", "earned");
            StoreConstants.earnedCoins -= coinToUnlock;
		}
		LogFireBaseEvent("spend_virtual_currency", 
			"virtual_currency_name", "coin");
		LogFireBaseEvent("spend_virtual_currency", 
			"value", coinToUnlock);
	}


	public static void LogFireBaseEvent(string eventCategory, string eventAction, string eventLabel)
	{
        // A parameter name the buffered event already holds starts a new event of that category.
        if (currentEvent == String.Empty || (currentEvent == eventCategory && !paramNames.Contains(eventAction)))
        {
            currentEvent = eventCategory;
            listOfParams.Add(new Parameter(eventAction, eventLabel));
        }
        else
        {
            // Trace: one spendVirtualCurrency call buffers item_name, coin_source,
            // virtual_currency_name and value. The next call's item_name repeats a name, so those
            // four are sent here as one event.
            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
            currentEvent = eventCategory;
            listOfParams.Clear();
            paramNames.Clear();
            listOfParams.Add(new Parameter(eventAction, eventLabel));
        }
        paramNames.Add(eventAction);
	}

    public static void LogFireBaseEvent(string eventCategory, string eventAction, int eventLabel)
    {
        if (currentEvent == String.Empty || (currentEvent == eventCategory && !paramNames.Contains(eventAction)))
        {
            currentEvent = eventCategory;
            listOfParams.Add(new Parameter(eventAction, eventLabel));
        }
        else
        {
            FirebaseAnalytics.LogEvent(currentEvent, listOfParams.ToArray());
            currentEvent = eventCategory;
            listOfParams.Clear();
            paramNames.Clear();
            listOfParams.Add(new Parameter(eventAction, eventLabel));
        }
        paramNames.Add(eventAction);

    }
}
