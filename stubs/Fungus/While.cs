// Stand-in for Fungus's While: opens a loop that its End sends the block back to. Its condition
// here is always true, so only a Break leaves the loop.
namespace Fungus
{
	public class While : Command
	{
		public override void OnEnter()
		{
			Continue();
		}
	}
}
