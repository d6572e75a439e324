// Stand-in for Fungus's End: closes a While; the block goes back to the While at its indent.
namespace Fungus
{
	public class End : Command
	{
		public override void OnEnter()
		{
			for (int i = CommandIndex - 1; i >= 0; i--)
			{
				While loop = ParentBlock.CommandList[i] as While;
				if (loop != null && loop.IndentLevel == IndentLevel)
				{
					Continue(i);
					return;
				}
			}
			Continue();
		}
	}
}
