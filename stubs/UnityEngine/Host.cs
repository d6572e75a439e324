// Not a Unity API: the small driver that does the engine's part for a host program or a test.
// Frame runs one frame: pending Awake/Start, Update, coroutines and invokes, then pending scene loads
// and destroys. Reset empties the engine. Exceptions thrown by the game's lifecycle methods and
// coroutines are logged and kept, as Unity logs them and goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static int frameCount;

        /// <summary>Every Debug.Log, LogError and print line, also written to standard output.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Exceptions thrown by lifecycle methods, invokes and coroutines.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void Frame(float deltaTime = 0.1f)
        {
            // What was destroyed between frames, while the host built a scene, is gone before this one.
            DestroyPending();
            frameCount++;
            Time.Advance(deltaTime);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && Running(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // Unity also calls FixedUpdate and LateUpdate every frame, and this loop calls
            // neither, so code placed in them never runs under this host.
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && Running(mb))
                {
                    Call(mb, "Update");
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(r);
                }
                else if (r.Ready(frameCount) && !r.Step(frameCount))
                {
                    routines.Remove(r);
                }
            }
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.owner.destroyed)
                {
                    invokes.Remove(inv);
                }
                else if (Time.time >= inv.time - 0.0001f)
                {
                    if (inv.repeatRate < 0f)
                    {
                        invokes.Remove(inv);
                    }
                    inv.time += inv.repeatRate;
                    Call(inv.owner, inv.method);
                }
            }
            Input.EndFrame();
            SceneManager.LoadPending();
            DestroyPending();
        }

        static void DestroyPending()
        {
            foreach (Object o in pendingDestroy.ToArray())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
        }

        public static void Frames(int count, float deltaTime = 0.1f)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            frameCount = 0;
            Time.Reset();
            Input.EndFrame();
            Input.mousePosition = new Vector3();
            SceneManager.Reset();
            PlayerPrefs.Unload();
            Application.Reset();
            Screen.width = 1080;
            Screen.height = 1920;
            AudioListener.volume = 1f;
            SystemInfo.deviceModel = "Headless host";
            EventSystems.EventSystem.current = null;
            Log.Clear();
            Errors.Clear();
        }

        static bool Running(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        internal static IEnumerable<T> ActiveComponents<T>()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.activeInHierarchy)
                {
                    foreach (T c in go.GetComponents<T>())
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (mb.gameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive)
            {
                Walk(go, mb => Wake(mb));
            }
            else if (!now && wasActive)
            {
                Walk(go, mb =>
                {
                    Sleep(mb);
                    routines.RemoveAll(r => r.owner == mb);
                });
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
            {
                if (mb.enabled)
                {
                    Wake(mb);
                }
                else
                {
                    Sleep(mb);
                }
            }
        }

        /// <summary>Runs an action on every behaviour of go and of its children that are active themselves.</summary>
        static void Walk(GameObject go, Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                action(mb);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Walk(child.gameObject, action);
                }
            }
        }

        internal static void ScheduleDestroy(Object o)
        {
            if (!pendingDestroy.Contains(o))
            {
                pendingDestroy.Add(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Walk(go, Sleep);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    if (mb.awoken)
                    {
                        Call(mb, "OnDestroy");
                    }
                    behaviours.Remove(mb);
                    routines.RemoveAll(r => r.owner == mb);
                    invokes.RemoveAll(i => i.owner == mb);
                }
                c.destroyed = true;
                if (!(c is Transform))
                {
                    c.gameObject.components.Remove(c);
                }
            }
            else
            {
                o.destroyed = true;
            }
        }

        /// <summary>Calls a method by name at any access level, as Unity calls its messages.</summary>
        internal static object Call(MonoBehaviour mb, string method, params object[] args)
        {
            for (Type t = mb.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == args.Length)
                    {
                        try
                        {
                            object result = m.Invoke(mb, args);
                            if (method == "Start" && result is IEnumerator routine)
                            {
                                StartCoroutine(mb, routine);
                            }
                            return result;
                        }
                        catch (TargetInvocationException e)
                        {
                            Fail(e.InnerException);
                            return null;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>Sends OnApplicationFocus to every active behaviour, as the device does.</summary>
        public static void SendApplicationFocus(bool focus)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Running(mb))
                {
                    Call(mb, "OnApplicationFocus", focus);
                }
            }
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.ToString());
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, enumerator = routine };
            if (r.Step(frameCount))
            {
                routines.Add(r);
            }
            return new Coroutine();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeatRate = repeatRate });
        }

        /// <summary>Unity's serializer leaves no null string, array, list or serializable class in a scene's fields.</summary>
        internal static void FillSerializedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                    {
                        f.SetValue(c, string.Empty);
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (ft.IsClass && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                }
            }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator enumerator;
            int frameYielded;
            float resumeAt;

            /// <summary>Runs to the next yield; false once the coroutine has ended.</summary>
            public bool Step(int frame)
            {
                try
                {
                    if (!enumerator.MoveNext())
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Fail(e);
                    return false;
                }
                frameYielded = frame;
                if (enumerator.Current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.seconds;
                }
                return true;
            }

            public bool Ready(int frame)
            {
                if (frame <= frameYielded)
                {
                    return false;
                }
                object current = enumerator.Current;
                if (current is WaitForSeconds)
                {
                    return Time.time >= resumeAt - 0.0001f;
                }
                if (current is CustomYieldInstruction custom)
                {
                    return !custom.keepWaiting;
                }
                // Any other yielded value, including a Coroutine, resumes on the next frame; Unity
                // makes a coroutine that yields another coroutine wait until that one has
                // finished.
                return true;
            }
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeatRate;
        }
    }
}
