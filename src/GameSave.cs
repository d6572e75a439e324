/*
 * Keeps a table of named game values, saves it to a cloud snapshot through the Play Games plugin
 * and restores it from that snapshot. One shared instance lives across scene loads and listens to
 * the plugin's auth, save and load events. Each SetValue call serializes the whole table and
 * uploads it. LoadAll only requests the snapshot; the table is replaced later, when the
 * load-succeeded event passes the bytes to LoadValues. Loading goes through a binder that admits
 * only a fixed set of types, and loaded int, float and string values are also copied into
 * PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Prime31;

public class GameSave : MonoBehaviour
{
    public static GameSave instance;

    /// <summary>
    /// SetValue, GetValue, SaveAll and LoadValues all share this table. LoadValues swaps its
    /// gameValues dictionary for the loaded one.
    /// </summary>
    GameSaveData gameSaveData = new GameSaveData();

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);

        // A copy that is about to be destroyed also adds these handlers. OnDestroy removes the
        // same six, so the plugin's static events stop calling it.
        GPGManager.authenticationSucceededEvent += GPGManager_authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += GPGManager_authenticationFailedEvent;
        GPGManager.saveSnapshotSucceededEvent += GPGManager_saveSnapshotSucceededEvent;
        GPGManager.saveSnapshotFailedEvent += GPGManager_saveSnapshotFailedEvent;
        GPGManager.loadSnapshotSucceededEvent += GPGManager_loadSnapshotSucceededEvent;
        GPGManager.loadSnapshotFailedEvent += GPGManager_loadSnapshotFailedEvent;
    }

    void OnDestroy()
    {
        GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= GPGManager_authenticationFailedEvent;
        GPGManager.saveSnapshotSucceededEvent -= GPGManager_saveSnapshotSucceededEvent;
        GPGManager.saveSnapshotFailedEvent -= GPGManager_saveSnapshotFailedEvent;
        GPGManager.loadSnapshotSucceededEvent -= GPGManager_loadSnapshotSucceededEvent;
        GPGManager.loadSnapshotFailedEvent -= GPGManager_loadSnapshotFailedEvent;
    }

    /// <summary>
    /// Adds the key or overwrites its value, then uploads the whole table, so every call costs one
    /// full serialization and snapshot save.
    /// </summary>
    public void SetValue<T>(string key, T val)
    {
        if(gameSaveData.gameValues.Count > 0 && gameSaveData.gameValues.ContainsKey(key))
        {
            gameSaveData.gameValues[key] = val;
        }
        else
        {
            gameSaveData.gameValues.Add(key, val);
        }
        SaveAll();
    }

    /// <summary>
    /// Returns the live dictionary, not a copy. Edits made through it are not uploaded until
    /// SaveAll runs. After a successful load, this reference still points to the old dictionary.
    /// </summary>
    public Dictionary<String,object> GetGameValueTable()
    {
        return gameSaveData.gameValues;
    }

    public T GetValue<T>(string key)
    {
        if (gameSaveData.gameValues.ContainsKey(key))
        {
            // The cast unboxes to the exact stored type. A value stored as int 5 and read with
            // GetValue<float> throws InvalidCastException rather than returning 5f.
            return (T)gameSaveData.gameValues[key];
        }
        else
        {
            return default(T);
        }
    }

    public void SaveAll()
    {
        BinaryFormatter bf = new BinaryFormatter();
        using (MemoryStream memoryStream = new MemoryStream())
        {
            bf.Serialize(memoryStream, gameSaveData);
            byte[] bytes = memoryStream.ToArray();
            PlayGameServices.saveSnapshot(AndroidCloudSaveDemoScript.SaveGameSnapShotName, true, bytes, "Game Save Cloud Data", GPGSnapshotConflictPolicy.MostRecentlyModified, 0, -1);
        }
    }

    public void LoadAll()
    {
        // Only starts an asynchronous load. The table changes later, in LoadValues. If the load
        // fails, the table stays as it was.
        PlayGameServices.loadSnapshot(AndroidCloudSaveDemoScript.SaveGameSnapShotName);
    }


    void LoadValues(byte[] bytes)
    {
        using (MemoryStream memoryStream = new MemoryStream(bytes))
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new GameSaveBinder();
                GameSaveData loadedData = (GameSaveData)bf.Deserialize(memoryStream);
                gameSaveData.gameValues = loadedData.gameValues;
            }
            catch (Exception e)
            {
                // After any read error the current table is kept, and the PlayerPrefs copy below
                // still runs over it.
                Debug.LogError("Problem Reading Values: " + e);
            }
        }

        //Set Player Prefs
        for (int i = 0; i < gameSaveData.gameValues.Count; i++)
        {
            string key = gameSaveData.gameValues.Keys.ElementAt(i);
            // Only int, float and string values reach PlayerPrefs. Null values and values of any
            // other type stay only in the in-memory table.
            if (gameSaveData.gameValues[key]?.GetType() == typeof(int))
            {
                PlayerPrefs.SetInt(key, (int)gameSaveData.gameValues[key]);
            }
            else if (gameSaveData.gameValues[key]?.GetType() == typeof(float))
            {
                PlayerPrefs.SetFloat(key, (float)gameSaveData.gameValues[key]);
            }
            else if (gameSaveData.gameValues[key]?.GetType() == typeof(string))
            {
                PlayerPrefs.SetString(key, (string)gameSaveData.gameValues[key]);
            }
        }
    }

    private void GPGManager_authenticationFailedEvent(string obj)
    {
        Debug.Log("Auth Failed: " + obj);
    }

    private void GPGManager_loadSnapshotFailedEvent(string obj)
    {
        Debug.Log("Loading Snapshot Failed. " + obj);
    }

    private void GPGManager_authenticationSucceededEvent(string obj)
    {
        Debug.Log("Auth Succeed: " + obj);
    }

    private void GPGManager_loadSnapshotSucceededEvent(GPGSnapshot obj)
    {
        Debug.Log("LoadGameString:\n");
        LoadValues(obj.snapshotData);
    }

    private void GPGManager_saveSnapshotFailedEvent(string obj)
    {
        Debug.Log("Save Snapshot Failed. " + obj);
    }

    private void GPGManager_saveSnapshotSucceededEvent()
    {
        Debug.Log("Save Snapshot Succeeded");
    }

    sealed class GameSaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Type.GetType returns null for a name it cannot resolve, and IsAllowed rejects null,
            // so unknown types throw too.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (IsAllowed(type))
            {
                return type;
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }

        private static bool IsAllowed(Type type)
        {
            if (type == null) return false;
            if (type == typeof(GameSaveData)) return true;
            if (type.IsArray) return IsAllowed(type.GetElementType());
            // Apart from GameSaveData, only types from the core library pass, and delegates are
            // refused even there.
            if (type.Assembly != typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(type)) return false;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(object)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
            {
                return true;
            }
            // Generic types pass only if they are collections or Nullable and every type argument
            // passes too. Dictionary<string, object> passes, while List<Vector3> fails because
            // Vector3 is outside the core library. Non-generic types reaching this point pass only
            // from a collections namespace, such as Hashtable.
            bool collection = type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections";
            if (type.IsGenericType)
            {
                if (!collection && type.GetGenericTypeDefinition() != typeof(Nullable<>)) return false;
                return type.GetGenericArguments().All(IsAllowed);
            }
            return collection;
        }
    }
}
