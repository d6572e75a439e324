/*
 * Fungus command that, when run, either clears every hairstyle from the chosen character or adds
 * one named hairstyle to it, working through the CharacterHairstyles component on that character's
 * GameObject, and then lets the block carry on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

namespace Fungus
{
	[CommandInfo("Characters",
	             "Add Character Hairstyle",
	             "Add a Hairstyle to the character.")]
	[AddComponentMenu("")]
	public class ChangeCharacterHairstyle : Command 
	{
		[Tooltip("Character that has the Hairstyle")]
		[SerializeField] protected Character character;

		[Tooltip("Name of the Hairstyle")]
		[SerializeField] protected string hairstyle;

		[Tooltip("Remove all the Hairstyles")]
		[SerializeField] protected bool removeAll;

		/// <summary>
		/// Fetched fresh on every OnEnter, so it always reflects the component the character
		/// carries at run time.
		/// </summary>
		protected CharacterHairstyles _hairstyles;

		public override void OnEnter()
		{
			_hairstyles = character.gameObject.GetComponent<CharacterHairstyles>();
			// removeAll wins over the name: when it is set, the hairstyle field is ignored even if
			// filled in.
			if (removeAll)
			{
				_hairstyles.RemoveAllHairstyles();
			}
			else if (hairstyle != null)
			{
				_hairstyles.AddHairstyle(hairstyle);
			}
			Continue();
		}

		public override string GetSummary()
		{
			string result = string.Empty;
			
			if (removeAll)
			{
				result = "Remove All Hairstyles";
			}
			else if (hairstyle != null)
			{
				result = "Add Hairstyle " + hairstyle;
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}
	}
}
