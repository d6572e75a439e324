// Stand-in for Fungus's Flowchart: holds the story's integer, float and string variables and runs
// the blocks on its object.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
	public class Flowchart : MonoBehaviour
	{
		protected Dictionary<string, int> integerVariables = new Dictionary<string, int>();
		protected Dictionary<string, float> floatVariables = new Dictionary<string, float>();
		protected Dictionary<string, string> stringVariables = new Dictionary<string, string>();

		public virtual void ExecuteBlock(Block block)
		{
			block.StartCoroutine(block.Execute());
		}

		public virtual void SetIntegerVariable(string key, int value)
		{
			integerVariables[key] = value;
		}

		public virtual void SetFloatVariable(string key, float value)
		{
			floatVariables[key] = value;
		}

		public virtual void SetStringVariable(string key, string value)
		{
			stringVariables[key] = value;
		}

		/// <summary>The variable's value; 0 when it was never set.</summary>
		public virtual int GetIntegerVariable(string key)
		{
			int value;
			integerVariables.TryGetValue(key, out value);
			return value;
		}

		/// <summary>The variable's value; 0 when it was never set.</summary>
		public virtual float GetFloatVariable(string key)
		{
			float value;
			floatVariables.TryGetValue(key, out value);
			return value;
		}

		/// <summary>The variable's value; "" when it was never set.</summary>
		public virtual string GetStringVariable(string key)
		{
			string value;
			return stringVariables.TryGetValue(key, out value) ? value : "";
		}
	}
}
