/*
 * Checks that progress saved through DataManager comes back when the host restarts on the same
 * data folder, and that a save whose serialized object is of a type the loader does not accept
 * makes LoadData throw SerializationException. Parallel runs are off for the assembly, so each
 * test has the shared Host and DataManager.Instance to itself.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The save through DataManager as scn_preloader holds it: ForceDebugData off, a fresh data folder.
public class DataTests
{
	internal static string NewDataFolder()
	{
		// A GUID in N format is 32 hex digits with no hyphens, so each call gets its own folder
		// and no test reads another test's save.
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	[Fact]
	public void SavedProgressIsReadAgainByTheNextStart()
	{
		string dir = NewDataFolder();
		Host.Start("--data", dir, "scn_preloader");
		GameData data = DataManager.Instance.GetGameData();
		data.ChangeStageState(StageData.StageState.Completed, "Reims", "reims_ext");
		data.HiddenObjectFound("reims_item_5", "Reims", "reims_ext");
		DataManager.Instance.SaveData();

		Host.Start("--data", dir, "scn_preloader");
		data = DataManager.Instance.GetGameData();
		StageData stage = data.GetStageDataByName("reims_ext", data.GetCityDataByName("Reims"));
		Assert.Equal(StageData.StageState.Completed, stage.State);
		Assert.True(stage.HiddenObjects["reims_item_5"]);
		Assert.False(stage.HiddenObjects["reims_item_1"]);
	}

	[Serializable]
	class Intruder { public string Command = "run"; }

	[Fact]
	public void ASaveHoldingAnUnlistedTypeIsRefused()
	{
		string dir = NewDataFolder();
		Host.Start("--data", dir, "scn_preloader");
		using (FileStream file = File.Create(Path.Combine(dir, "GameData.dat")))
			new BinaryFormatter().Serialize(file, new Intruder());

		Assert.Throws<SerializationException>(() => DataManager.Instance.LoadData());
	}
}
