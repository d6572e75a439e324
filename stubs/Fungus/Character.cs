// Stand-in for Fungus's Character: a story character's object, known by its name text.
using UnityEngine;

namespace Fungus
{
	public class Character : MonoBehaviour
	{
		[SerializeField] protected string nameText;

		public virtual string NameText { get { return nameText; } }
	}
}
