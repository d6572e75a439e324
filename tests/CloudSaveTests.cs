/*
 * GameSave keeps a table of typed values, and a frame after a change it writes the table as a
 * cloud snapshot, which the log reports. LoadAll reads the snapshot back on a later frame, refills
 * the table and copies each value into PlayerPrefs by its type. Host.Reset stands for a new
 * session, in which the table is empty until that load. The last test drives the demo screen:
 * sign-in on its first frame, then the snapshot loaded into the prefs that its input fields show.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Cloud save: GameSave's table as a snapshot, and the demo screen after sign-in.</summary>
public class CloudSaveTests : GameTest
{
	static GameSave NewGameSave()
	{
		// Adding the component is what sets GameSave.instance, so the static is read only after
		// it.
		Make("GameSave").AddComponent<GameSave>();
		return GameSave.instance;
	}

	[Fact]
	public void ValuesSavedAsASnapshotLoadBackIntoMemoryAndPlayerPrefs()
	{
		GameSave save = NewGameSave();
		// A null value is kept and passed over on load, ahead of the others.
		save.SetValue<string>("nickname", null);
		save.SetValue("coins", 120);
		save.SetValue("name", "Ann");
		save.SetValue("speed", 1.5f);
		// Setting a key again replaces its value, so only 130 is saved.
		save.SetValue("coins", 130);
		Host.Frame();
		Assert.Contains("Save Snapshot Succeeded", Host.Log);
		Assert.Equal(130, save.GetValue<int>("coins"));
		Assert.Equal(0, save.GetValue<int>("missing"));
		// GetValue casts the stored value, so a missing key gives the type's default (0) and a
		// stored int read as string throws.
		Assert.Throws<InvalidCastException>(() => save.GetValue<string>("coins"));

		// A new session starts with an empty table and no prefs until the snapshot is loaded.
		Host.Reset();
		save = NewGameSave();
		Assert.Empty(save.GetGameValueTable());
		save.LoadAll();
		Host.Frame();
		Assert.Equal(130, save.GetValue<int>("coins"));
		Assert.Equal(130, PlayerPrefs.GetInt("coins"));
		Assert.Equal("Ann", PlayerPrefs.GetString("name"));
		Assert.Equal(1.5f, PlayerPrefs.GetFloat("speed"));
		// The null nickname is skipped on load, so no pref is written for it.
		Assert.False(PlayerPrefs.HasKey("nickname"));
	}

	[Fact]
	public void ASnapshotHoldingAnotherTypeIsRefusedAndTheTableKept()
	{
		GameSave save = NewGameSave();
		// Before any snapshot exists the load fails and logs it.
		save.LoadAll();
		Host.Frame();
		Assert.Contains(Host.Log, line => line.StartsWith("Loading Snapshot Failed."));

		save.SetValue("coins", 5);
		GameSaveData other = new GameSaveData();
		other.gameValues.Add("coins", 99);
		other.gameValues.Add("version", new Version(1, 2));
		using (MemoryStream stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(stream, other);
			// The bytes are written under the demo's snapshot name, which is the name GameSave
			// loads.
			PlayGameServices.saveSnapshot(AndroidCloudSaveDemoScript.SaveGameSnapShotName, true, stream.ToArray(), "", GPGSnapshotConflictPolicy.MostRecentlyModified, 0, -1);
		}
		save.LoadAll();
		Host.Frames(2);
		// A value of an unexpected type rejects the whole snapshot, so even the snapshot's coins
		// of 99 are not taken and the in-memory 5 and its pref remain.
		Assert.Contains(Host.Log, line => line.Contains("Problem Reading Values") && line.Contains("Unexpected type in save data: System.Version"));
		Assert.Equal(5, save.GetValue<int>("coins"));
		Assert.False(save.GetGameValueTable().ContainsKey("version"));
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void DemoFieldsAreSetShownSavedAndLoadedAfterSignIn()
	{
		GameSave save = NewGameSave();
		save.SetValue("int01", 42);
		save.SetValue("string01", "cloud");
		Host.Frame();

		GameObject screen = Make("CloudSaveDemo", null, false);
		AndroidCloudSaveDemoScript demo = screen.AddComponent<AndroidCloudSaveDemoScript>();
		demo.input_Int01 = Make("Int01", screen).AddComponent<InputField>();
		demo.input_Int02 = Make("Int02", screen).AddComponent<InputField>();
		demo.input_String01 = Make("String01", screen).AddComponent<InputField>();
		demo.input_String02 = Make("String02", screen).AddComponent<InputField>();
		screen.SetActive(true);
		Host.Frame();
		// Before sign-in has loaded anything, the field shows the default 0.
		Assert.Equal("0", demo.input_Int01.text);
		Assert.Contains("Auth Succeeded.: LocalPlayer", Host.Log);

		// The sign-in loads the snapshot into the prefs the demo shows.
		Host.Frame();
		demo.Load();
		Assert.Equal("42", demo.input_Int01.text);
		Assert.Equal("cloud", demo.input_String01.text);

		demo.input_Int02.text = "7";
		demo.SetInt02();
		demo.input_String02.text = "mine";
		demo.SetString02();
		demo.input_Int01.text = "seven";
		// Text that is not a number throws on parsing, and the stored 42 is left unchanged, as the
		// following Load shows.
		Assert.Throws<FormatException>(() => demo.SetInt01());
		demo.Load();
		Assert.Equal("42", demo.input_Int01.text);
		Assert.Equal("7", demo.input_Int02.text);
		Assert.Equal("mine", demo.input_String02.text);

		Host.Log.Clear();
		demo.Save();
		Host.Frame();
		Assert.Contains("Save Snapshot Succeeded", Host.Log);
	}
}
