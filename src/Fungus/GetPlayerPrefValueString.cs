/*
 * Fungus command that loads a saved string preference into the flowchart's string variable named
 * like the key. The load happens only when that key exists, and the flowchart then continues.
 */
using Prime31;
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Scripting/PlayerPrefs",
                 "Get PlayerPref String",
                 "Get the Value of a PlayerPref by its name")]
    [AddComponentMenu("")]

    public class GetPlayerPrefValueString : Command
    {
        [Tooltip("Name of the PlayerPref")]
        [SerializeField] protected string playerPrefKey;

        public override void OnEnter()
        {
            string key = playerPrefKey;
            // With no stored key, the variable keeps whatever value it already had.
            if (P31Prefs.hasKey(key))
            {
                string valueToBeSet = P31Prefs.getString(key);
                Flowchart flowchart = GetFlowchart();
                // Same name used for key and variable, so the flowchart must declare a string
                // variable matching playerPrefKey exactly.
                flowchart.SetStringVariable(playerPrefKey, valueToBeSet);
            }

            Continue();
        }

        public override string GetSummary()
        {
            string result = "Get String: ";

            result += playerPrefKey;

            return result;
        }
    }
}
