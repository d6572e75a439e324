// Stand-in for Firebase Analytics: each event is written to the log with its parameters in order,
// as "Analytics: <event>" or "Analytics: <event> <name>=<value>, <name>=<value>".
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";

		public static void LogEvent(string name)
		{
			Debug.Log("Analytics: " + name);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			List<string> pairs = new List<string>();
			foreach (Parameter parameter in parameters)
			{
				pairs.Add(parameter.name + "=" + parameter.value);
			}
			Debug.Log(pairs.Count == 0 ? "Analytics: " + name : "Analytics: " + name + " " + string.Join(", ", pairs));
		}
	}
}
