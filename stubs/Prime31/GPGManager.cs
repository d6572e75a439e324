// Stand-in for Prime31's GPGManager (Google Play Games callbacks): the events the game subscribes
// to. As on a device, an answer arrives after the call that asked for it: a hidden object raises it
// in the next frame's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GPGManager : MonoBehaviour
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;

		static GPGManager instance;
		static List<Action> answers = new List<Action>();

		internal static void authenticationSucceeded(string playerId)
		{
			Answer(() => authenticationSucceededEvent?.Invoke(playerId));
		}

		internal static void saveSnapshotSucceeded()
		{
			Answer(() => saveSnapshotSucceededEvent?.Invoke());
		}

		internal static void loadSnapshotSucceeded(GPGSnapshot snapshot)
		{
			Answer(() => loadSnapshotSucceededEvent?.Invoke(snapshot));
		}

		internal static void loadSnapshotFailed(string error)
		{
			Answer(() => loadSnapshotFailedEvent?.Invoke(error));
		}

		static void Answer(Action answer)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("GPGManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<GPGManager>();
			}
			answers.Add(answer);
		}

		void Update()
		{
			List<Action> due = new List<Action>(answers);
			answers.Clear();
			foreach (Action answer in due)
			{
				answer();
			}
		}

		void OnDestroy()
		{
			answers.Clear();
		}
	}
}
