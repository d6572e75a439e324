// Stand-in for Fungus's Block: a component on its Flowchart's object that runs its CommandList in
// order over frames, each command waiting until it continues or the block is jumped on.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
	public class Block : MonoBehaviour
	{
		[SerializeField] protected List<Command> commandList = new List<Command>();

		protected Command activeCommand;
		protected bool executing;
		protected int jumpToCommandIndex = -1;
		internal int continueIndex = -1;

		public virtual List<Command> CommandList { get { return commandList; } }

		/// <summary>The command now running, null when the block is idle.</summary>
		public virtual Command ActiveCommand { get { return activeCommand; } }

		/// <summary>Set from outside while a command waits: the block goes on at this index instead.</summary>
		public virtual int JumpToCommandIndex { get { return jumpToCommandIndex; } set { jumpToCommandIndex = value; } }

		public virtual bool IsExecuting()
		{
			return executing;
		}

		internal IEnumerator Execute()
		{
			executing = true;
			// Index, owner and indent are what the editor saves with each command; an End closes
			// the nearest open While and sits at its indent.
			int indent = 0;
			for (int i = 0; i < commandList.Count; i++)
			{
				Command command = commandList[i];
				command.ParentBlock = this;
				command.CommandIndex = i;
				if (command is End)
					indent--;
				command.IndentLevel = indent;
				if (command is While)
					indent++;
			}

			int index = 0;
			while (index >= 0 && index < commandList.Count)
			{
				activeCommand = commandList[index];
				continueIndex = -1;
				jumpToCommandIndex = -1;
				activeCommand.OnEnter();
				// At most one command per frame, so a loop never holds a frame up.
				do
				{
					yield return null;
				}
				while (continueIndex < 0 && jumpToCommandIndex < 0);
				index = jumpToCommandIndex >= 0 ? jumpToCommandIndex : continueIndex;
			}
			activeCommand = null;
			executing = false;
		}
	}
}
