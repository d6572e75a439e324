/*
 * Fungus command that finds every TextDialog under the GameObject named Canvas, inactive ones
 * included, then clears and destroys each before continuing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    [CommandInfo("Narrative", "Text Messages Clear" , "Clears all text messages for the previous conversation.")]
    [AddComponentMenu("")]
    public class ClearTextMessages : Command
    {
        public override void OnEnter()
        {
            TextDialog[] textDialogs = GameObject.Find("Canvas").transform.GetComponentsInChildren<TextDialog>(true);
            foreach (var item in textDialogs)
            {
                item.ClearTextDialog();
                GameObject.Destroy(item.gameObject);
            }
            Continue();
        }

        public override string GetSummary()
        {
            // The summary is fixed and does not depend on any setting.
            return ".";
        }
    }
}
