using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with PlayerPrefs in a folder of its own, and builds the
/// objects its scene would hold, as a scene file would.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(dataPath);
        Application.persistentDataPath = dataPath;
        Host.Reset();
        // The game's static state outlives a scene, as in Unity; a new test starts a new game.
        Set(typeof(RALVENIXFireBaseHelper), "currentEvent", string.Empty);
        Get<System.Collections.IList>(typeof(RALVENIXFireBaseHelper), "listOfParams").Clear();
        Get<System.Collections.IList>(typeof(RALVENIXFireBaseHelper), "paramNames").Clear();
        foreach (string e in new[] { "OnCoinsUpdated", "OnMovesUpdated", "OnMovesFinished" })
        {
            Set(typeof(StoreConstants), e, null);
        }
        Pause.isPaused = false;
        DressSelectionIngame.isDressSelectionShowing = false;
        GameConstants.isStoreLoaded = false;
        GameConstants.isSettingsPopup = false;
        GameConstants.isShowingLocationPermission = true;
    }

    public virtual void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }

    protected GameObject coinsTab, movesTab;

    /// <summary>The Store scene's panel, built when the scene loads, as the scene file holds it.</summary>
    protected void BuildStoreWhenLoaded()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name != "Store") return;
            GameObject panel = Make("StorePanel", null, false);
            StoreUIScript store = panel.AddComponent<StoreUIScript>();
            store.coinsTab = coinsTab = Make("CoinsTab", panel, false);
            store.movesTab = movesTab = Make("MovesTab", panel, false);
            panel.SetActive(true);
        };
    }

    /// <summary>Analytics parameters go out when another event starts; this sends the pending one.</summary>
    protected static void FlushAnalytics()
    {
        RALVENIXFireBaseHelper.LogFireBaseEvent("test_flush", "x", 0);
    }

    protected static void AssertLogged(string text)
    {
        Assert.Contains(Host.Log, line => line.Contains(text));
    }

    /// <summary>A new object under parent; an inactive one defers Awake until it is activated.</summary>
    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>Sets a field at any access level, as the inspector does for [SerializeField] ones.</summary>
    /// <summary>Sets a field at any access level, as the inspector does for [SerializeField] ones;
    /// a Type as target names a static field.</summary>
    protected static void Set(object target, string field, object value)
    {
        FieldOf(target, field).SetValue(target is Type ? null : target, value);
    }

    protected static T Get<T>(object target, string field)
    {
        return (T)FieldOf(target, field).GetValue(target is Type ? null : target);
    }

    static FieldInfo FieldOf(object target, string field)
    {
        for (Type t = target as Type ?? target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new ArgumentException("no field " + field);
    }
}
