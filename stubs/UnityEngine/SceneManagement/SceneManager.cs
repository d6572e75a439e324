// Stand-in for Unity's SceneManager. No scene content is built here: a load takes effect at the end
// of the frame (single: every object not kept by DontDestroyOnLoad is destroyed and the scene becomes
// the active one; additive: the scene is added beside it), then sceneLoaded lets the host build the
// objects the run needs, which belong to that scene.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static string activeScene = string.Empty;
        static string building;
        static readonly List<KeyValuePair<string, LoadSceneMode>> pending = new List<KeyValuePair<string, LoadSceneMode>>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            pending.Add(new KeyValuePair<string, LoadSceneMode>(sceneName, mode));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.transform.parent == null && go.scene == sceneName && !go.keptOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            return new AsyncOperation { isDone = true };
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = activeScene };
        }

        internal static string SceneForNewObject()
        {
            return building ?? activeScene;
        }

        internal static void LoadPending()
        {
            while (pending.Count > 0)
            {
                KeyValuePair<string, LoadSceneMode> load = pending[0];
                pending.RemoveAt(0);
                if (load.Value == LoadSceneMode.Single)
                {
                    foreach (GameObject go in Host.objects.ToArray())
                    {
                        if (go.transform.parent == null && !go.keptOnLoad)
                        {
                            Host.DestroyNow(go);
                        }
                    }
                    activeScene = load.Key;
                }
                Debug.Log("Scene loaded: " + load.Key + (load.Value == LoadSceneMode.Additive ? " (additive)" : string.Empty));
                building = load.Key;
                try
                {
                    sceneLoaded?.Invoke(new Scene { name = load.Key }, load.Value);
                }
                finally
                {
                    building = null;
                }
            }
        }

        internal static void Reset()
        {
            activeScene = string.Empty;
            building = null;
            pending.Clear();
            sceneLoaded = null;
        }
    }
}
