/*
 * Fungus command that copies a saved float preference into the flowchart's float variable that has
 * the same name as the key. The copy happens only when the key exists.
 */
using Prime31;
using UnityEngine;

namespace Fungus
{
    [CommandInfo("Scripting/PlayerPrefs", 
                 "Get PlayerPref Float", 
                 "Get the Value of a PlayerPref by its name")]
    [AddComponentMenu("")]

    public class GetPlayerPrefValueFloat : Command
    {
        [Tooltip("Name of the PlayerPref")]
        [SerializeField] protected string playerPrefKey;

        public override void OnEnter()
        {
            string key = playerPrefKey;
            // When the key is missing, the flowchart variable keeps its current value rather than
            // being reset to zero.
            if (P31Prefs.hasKey(key))
            {
                float valueToBeSet = P31Prefs.getFloat(key, default(float));
                Flowchart flowchart = GetFlowchart();
                // The preference key doubles as the variable name, so the flowchart needs a float
                // variable spelled exactly like the key.
                flowchart.SetFloatVariable(playerPrefKey, valueToBeSet);
            }

            Continue();
        }

        public override string GetSummary()
        {
            string result = "Get Float: ";

            result += playerPrefKey;

            return result;
        }
    }
}
