using UnityEngine;

namespace Fungus
{
	/// <summary>
	/// Says the story text through a say dialog, then waits for a click when asked. AutoPlay
	/// rewrites both fields on every flowchart to let lines go by on their own.
	/// </summary>
	[CommandInfo("Narrative",
	             "Say Edit",
	             "Writes the story text in a dialog box.")]
	[AddComponentMenu("")]
	public class SayDialogEdit : Command
	{
		[Tooltip("Text to display")]
		public string storyText;

		[Tooltip("Wait for a click before continuing")]
		public bool waitForClick = true;

		[Tooltip("Dialog box to use; the one in the scene when empty")]
		[SerializeField] protected SayDialog setSayDialog;

		public override void OnEnter()
		{
			SayDialog sayDialog = setSayDialog;
			if (sayDialog == null)
			{
				sayDialog = FindObjectOfType<SayDialog>();
			}
			sayDialog.Say(storyText, waitForClick, delegate { Continue(); });
		}
	}
}
