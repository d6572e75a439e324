// Stand-in for Fungus's Command: a component on its Flowchart's object, run by its Block, which
// waits on it until it continues.
using UnityEngine;

namespace Fungus
{
	public abstract class Command : MonoBehaviour
	{
		/// <summary>Its place in its block's CommandList, set by the block when it runs.</summary>
		public int CommandIndex { get; internal set; }

		/// <summary>How deep it sits in While ... End pairs, set by the block when it runs.</summary>
		public int IndentLevel { get; internal set; }

		public Block ParentBlock { get; internal set; }

		public virtual void OnEnter()
		{
		}

		/// <summary>Lets the block go on to the next command.</summary>
		public virtual void Continue()
		{
			Continue(CommandIndex + 1);
		}

		/// <summary>Lets the block go on at the given index (past the end finishes it).</summary>
		public virtual void Continue(int index)
		{
			// A command the block has already left (e.g. by JumpToCommandIndex) no longer moves it.
			if (ParentBlock != null && ParentBlock.ActiveCommand == this)
			{
				ParentBlock.continueIndex = index;
			}
		}

		public virtual Flowchart GetFlowchart()
		{
			return GetComponent<Flowchart>();
		}

		public virtual string GetSummary()
		{
			return "";
		}

		public virtual Color GetButtonColor()
		{
			return Color.white;
		}
	}
}
