/*
 * Fungus command that reads a saved integer preference into the flowchart's integer variable of
 * the same name. Nothing happens when the key has never been stored, and the block continues
 * afterwards.
 */
using Prime31;
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Scripting/PlayerPrefs",
                 "Get PlayerPref Integer", 
                 "Get the Value of a PlayerPref by its name")]
    [AddComponentMenu("")]

    public class GetPlayerPrefValueInt : Command
    {
        [Tooltip("Name of the PlayerPref")]
        [SerializeField] protected string playerPrefKey;

        public override void OnEnter()
        {
            string key = playerPrefKey;
            // A missing key leaves the variable untouched, so the default(int) of zero passed
            // below only covers the read itself.
            if (P31Prefs.hasKey(key))
            {
                int valueToBeSet = P31Prefs.getInt(key, default(int));
                Flowchart flowchart = GetFlowchart();
                // The key is reused as the variable name; a mismatch in spelling means the
                // flowchart integer is not the one updated.
                flowchart.SetIntegerVariable(playerPrefKey, valueToBeSet);
            }

            Continue();
        }

        public override string GetSummary()
        {
            string result = "Get Int: ";
            result += playerPrefKey;
            return result;
        }
    }
}
