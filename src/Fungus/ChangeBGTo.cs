/*
 * A Fungus command that swaps the sprite on the GameObject named "Background". It first looks up
 * the named sprite in AllBackgrounds, then falls back to the directly assigned sprite, and then
 * lets the flow continue.
 */
using UnityEngine;
using Fungus;
namespace Fungus
{
	/// <summary>
	/// Changes the BG of the BackGround GameObject.
	/// </summary>
	[CommandInfo("BackGround",
	             "Change BG To",
	             "Changes the BG of the BackGround GameObject.")]
	[AddComponentMenu("")]
	public class ChangeBGTo : Command
	{
		
		[Tooltip("Name of the background to change to")]
		[SerializeField] public string
		backGroundName;
		[Tooltip("OR reference the sprie directly, leave the name empty")]
		[SerializeField] protected Sprite BackGround;
		private bool foundName;
		private string summary = string.Empty;
		

		public override void OnEnter()

		{
			Sprite[] BGSprites = GameObject.FindObjectOfType<AllBackgrounds>().BGs;
			// Every sprite whose name matches is applied in turn, so if names repeat, the last
			// match is the one shown.
			foreach (Sprite s in BGSprites ) {
				if (s.name == backGroundName){
					foundName = true;
					SpriteRenderer BG = GameObject.Find ("Background").GetComponent<SpriteRenderer> ();
					BG.sprite = s;
				}
			}

			if (!foundName && BackGround != null){
				SpriteRenderer BG = GameObject.Find ("Background").GetComponent<SpriteRenderer> ();
				BG.sprite = BackGround;

			}
			
			// Continue hands control to the next command in the block.
			Continue();
		}
		public override string GetSummary ()
		{
			// Built on the first call and cached afterwards. For example, name "Park" with sprite
			// "Sky" gives " : Park/Sky".
			if (summary == string.Empty) {
				summary += backGroundName;
				if (BackGround != null) {
					summary += "/" + BackGround.name;
				}
			}
			return " : " + summary;
			
		}
		
	}
}
