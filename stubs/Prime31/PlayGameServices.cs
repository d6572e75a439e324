// Stand-in for Prime31's PlayGameServices (Google Play Games sign-in and saved games): sign-in
// succeeds for a local player; snapshots are kept by name as files in
// Application.persistentDataPath; the answers come through GPGManager's events.
using System.IO;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		public static void authenticate()
		{
			GPGManager.authenticationSucceeded("LocalPlayer");
		}

		public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy, long playedTime, long progressValue)
		{
			File.WriteAllBytes(SnapshotPath(snapshotName), data);
			GPGManager.saveSnapshotSucceeded();
		}

		public static void loadSnapshot(string snapshotName)
		{
			string path = SnapshotPath(snapshotName);
			if (File.Exists(path))
			{
				GPGManager.loadSnapshotSucceeded(new GPGSnapshot { snapshotData = File.ReadAllBytes(path) });
			}
			else
			{
				GPGManager.loadSnapshotFailed("No snapshot named " + snapshotName);
			}
		}

		static string SnapshotPath(string snapshotName)
		{
			return Path.Combine(Application.persistentDataPath, snapshotName + ".snapshot");
		}
	}
}
