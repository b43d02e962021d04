using UnityEngine;

/// <summary>
/// Keeps the town and stage being played across scenes and chains them through scn_loader: the
/// town's cutscene first, then each stage, then back to the map.
/// </summary>
public class SceneLoaderHandler : MonoBehaviour {

	private static SceneLoaderHandler _instance;

	private string _cityToLoad;
	private string _stageToLoad;
	private bool _cutscenePlayed;

	public static SceneLoaderHandler Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		// Same guard as DataManager: the first copy outlives scenes, any other destroys itself.
		DontDestroyOnLoad(gameObject);

		if (_instance != null) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
	}

	/// <summary>
	/// A town without FreeAccess stays blocked until the game is bought; then nothing is loaded and
	/// false is returned.
	/// </summary>
	public bool LoadCity(string cityName)
	{
		GameData gameData = DataManager.Instance.GetGameData();
		CityData cityData = gameData.GetCityDataByName(cityName);

		if (!cityData.FreeAccess && !gameData.GameBought) {
			return false;
		}
		_cityToLoad = cityName;
		_stageToLoad = cityData.StageList[0].Name;
		_cutscenePlayed = false;
		Application.LoadLevel("scn_loader");
		return true;
	}

	public bool IsCutescenePlayed()
	{
		return _cutscenePlayed;
	}

	public string GetStageToLoad()
	{
		return _stageToLoad;
	}

	public string GetCityToLoad()
	{
		return _cityToLoad;
	}

	public void CutsceneCompleted()
	{
		_cutscenePlayed = true;
		Application.LoadLevel("scn_loader");
	}

	/// <summary>
	/// After the town's last stage the town is completed, the next one unlocked and the data saved
	/// before the map loads.
	/// </summary>
	public void LoadNextStage()
	{
		// The stage that just ended is the running level's, also when it was started directly.
		if (LevelController.instance != null) {
			_cityToLoad = LevelController.instance.CityName;
			_stageToLoad = LevelController.instance.StageName;
		}
		GameData gameData = DataManager.Instance.GetGameData();
		CityData cityData = gameData.GetCityDataByName(_cityToLoad);
		int index = cityData.StageList.IndexOf(gameData.GetStageDataByName(_stageToLoad, cityData));

		if (index + 1 < cityData.StageList.Count) {
			_stageToLoad = cityData.StageList[index + 1].Name;
			_cutscenePlayed = true;
			Application.LoadLevel("scn_loader");
		} else {
			cityData.State = CityData.CityState.Completed;
			gameData.UnlockNextCity(_cityToLoad);
			DataManager.Instance.SaveData();
			Application.LoadLevel("scn_main_menu");
		}
	}
}
