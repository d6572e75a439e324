/*
 * A Break command ends the nearest While loop that encloses it. It scans backwards for the closest
 * preceding While and records its indent level. It then scans forwards for the first End at that
 * same indent. If the Break lies between the two, execution resumes just after that End; otherwise
 * the next command runs.
 */
using UnityEngine;

namespace Fungus
{
    /// <summary>
    /// Force a loop to terminate immediately.
    /// </summary>
    [CommandInfo("Flow", 
                 "Break", 
                 "Force a loop to terminate immediately.")]
    [AddComponentMenu("")]
    public class Break : Command 
    {
		public override void OnEnter()
        {
            int lowerBound = -1;
            int indentLevel = -1;

            // Search backwards to find next enclosing While block
            for (int i = CommandIndex - 1; i >= 0; --i)
            {
                var command = ParentBlock.CommandList[i] as While;
                if (command != null)
                {
                    lowerBound = i;
                    indentLevel = command.IndentLevel;
                    break;
                }
            }

            // Error, must be within a While
            if (lowerBound == -1)
            {
                // With no While before the Break, it behaves as a no-op and the next command runs.
                Continue();
                return;
            }

            // Search forward for the end of enclosing While
            for (int i = lowerBound + 1; i < ParentBlock.CommandList.Count; ++i)
            {
                var command = ParentBlock.CommandList[i] as End;
                if (command != null)
                {
                    if (command.IndentLevel == indentLevel)
                    {
                        // For example, with a While at 2, the Break at 5 and its End at 8,
                        // execution continues at 9. If that While instead closed at 4 and the
                        // Break sits at 6, the check fails and the next command runs.
                        if (CommandIndex > lowerBound &&
                            CommandIndex < command.CommandIndex)
                        {
                            Continue(command.CommandIndex + 1);
                            return;
                        }
                        
                        break;
                    }
                }
            }

            Continue();
        }

		public override Color GetButtonColor()
        {
            return new Color32(253, 253, 150, 255);
        }
    }
}
