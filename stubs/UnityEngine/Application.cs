// Stand-in for Unity's Application: network state, device language and data folder are set by the
// host; OpenURL logs and keeps each URL.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "GamePlayerData");

        /// <summary>Not a Unity API: every URL opened, in order.</summary>
        public static readonly List<string> openedURLs = new List<string>();

        static Application()
        {
            Reset();
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            systemLanguage = SystemLanguage.English;
            openedURLs.Clear();
        }
    }
}
