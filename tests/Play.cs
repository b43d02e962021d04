using System;
using System.Linq;
using UnityEngine;

// Starts the example as a player would: scn_preloader with a fresh data folder, the preloader's FSM
// asking for the data, then the scene to test.
static class Play
{
	public static string Data;

	public static void Start(string scene, Action<GameData> prepare = null, params string[] options)
	{
		Data = DataTests.NewDataFolder();
		Host.Start(options.Concat(new[] { "--data", Data, "scn_preloader" }).ToArray());
		Run("send Preloader HandleFirstDataLoad");
		if (prepare != null) {
			prepare(DataManager.Instance.GetGameData());
			DataManager.Instance.SaveData();
		}
		if (scene != "scn_preloader") Run("load " + scene);
	}

	/// <summary>Runs typed commands; returns what they print.</summary>
	public static string Run(params string[] lines)
	{
		string output = string.Concat(lines.Select(Host.Execute));
		Xunit.Assert.DoesNotContain(Engine.Log, line => line.StartsWith("EXCEPTION"));
		return output;
	}

	public static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

	public static GameData Save { get { return DataManager.Instance.GetGameData(); } }
}
