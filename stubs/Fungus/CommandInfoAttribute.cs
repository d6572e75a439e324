// Stand-in for Fungus's CommandInfo attribute: names a command for the editor's menu; nothing reads it here.
using System;

namespace Fungus
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CommandInfoAttribute : Attribute
	{
		public CommandInfoAttribute(string category, string commandName, string helpText)
		{
		}
	}
}
