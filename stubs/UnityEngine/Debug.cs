// Stand-in for Unity's Debug: lines go to standard output and to Host.Log.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Host.Log.Add(line);
            Console.WriteLine(line);
        }

        public static void LogError(object message)
        {
            Log(message);
        }
    }
}
