/*
 * Serializable save state: the ordered city list with its stages and hidden objects, the purchase,
 * bonus and music flags, and a locale code. The constructor picks the locale, and
 * GenerateDefaultGameData fills the fixed city and stage table. Lookups search by name in order,
 * log an error and return null on no match. ChangeStageState, HiddenObjectFound and
 * IsHiddenObjectFound pass that null on, so an unknown name ends in a NullReferenceException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameData
{
	public List<CityData> CityDataList;
	public bool GameBought = false;
	public bool BonusItem = false;
	public bool MusicIsOn = true;
	public string Local = "fr_FR";

	public GameData() {
		// English maps to en_US, French to fr_FR, Spanish to es_ES, and any other language to
		// en_US, so the field initializer is always overwritten.
		if (Application.systemLanguage == SystemLanguage.English) {
			this.Local = "en_US";
		} else if (Application.systemLanguage == SystemLanguage.French) {
			this.Local = "fr_FR";
		} else if (Application.systemLanguage == SystemLanguage.Spanish) {
			this.Local = "es_ES";
		} else {
			this.Local = "en_US"; //default
		}
	}

	public void ChangeStageState(StageData.StageState state, String cityName, String stageName) {
		
		CityData cityData = GetCityDataByName(cityName);
		StageData stageData = GetStageDataByName(stageName, cityData);

		stageData.State = state;
	}
	
	public void HiddenObjectFound(String hiddenObjectName, String cityName, String stageName) {
		
		CityData cityData = GetCityDataByName(cityName);
		StageData stageData = GetStageDataByName(stageName, cityData);

		stageData.HiddenObjectFound(hiddenObjectName);		
	}

	/// <summary>
	/// Walks the list in order. After the named city it unlocks the next one, but only if that city
	/// is still NotUnlocked, then returns. "Reims" unlocks "If". The last city or an unknown name
	/// changes nothing.
	/// </summary>
	public void UnlockNextCity(String cityName) {
		String next = String.Empty;
		foreach (CityData cityData in CityDataList) {
			if (cityData.Name == cityName) {
				next = "none";
			} else if (next == "none") {
				if (cityData.State == CityData.CityState.NotUnlocked) {
					cityData.State = CityData.CityState.Unlocked;
				}
				return;
			}
		}
	}

	public CityData GetCityDataByName(String cityName) {

		foreach(CityData city in this.CityDataList) {
			
			if (city.Name == cityName) {
				return city;
			}
		}
		
		Debug.LogError("No cityData found with name :" + cityName);
		return null;
	}
    
	public bool IsHiddenObjectFound(String cityName, String stageName, string objectToken) {
		
		StageData stageData = GetStageDataByName(stageName, GetCityDataByName(cityName));		
		// The dictionary indexer throws KeyNotFoundException for a token the stage does not list.
		return stageData.HiddenObjects[objectToken];
	}
	
	public StageData GetStageDataByName(String stageName, CityData cityData) {
		
		foreach(StageData stage in cityData.StageList) {
			
			if (stage.Name == stageName) {
				return stage;
			}
		}
		
		Debug.LogError("No stageData found with name :" + stageName + " for the city " + cityData.Name);
		return null;
	}

	/// <summary>
	/// The list is new, but it holds the same StageData objects, so changes made through it alter
	/// the saved state.
	/// </summary>
	public List<StageData> GetAllStageData() {

		List<StageData> allStageData = new List<StageData>();

		foreach (CityData city in this.CityDataList) {

			foreach (StageData stage in city.StageList) {
				
				allStageData.Add(stage);
			}
		}
		return allStageData;
	}

	/// <summary>
	/// Six cities and twelve stages. The list order is the unlock chain used by UnlockNextCity.
	/// Only Tuto starts Unlocked, with its stage InProgress. Tuto and Reims have free access. Every
	/// other stage starts NotStarted.
	/// </summary>
	public void GenerateDefaultGameData() {

		this.CityDataList = new List<CityData>();

		List<StageData> stageList = new List<StageData>();
		CityData cityData;
		Dictionary<String, bool> objects = new Dictionary<String, bool>();

		// Tuto
		stageList.Add(new StageData("reims_tuto", objects, StageData.StageState.InProgress));
		cityData = new CityData("Tuto", stageList, CityData.CityState.Unlocked);
		cityData.FreeAccess = true;
		this.CityDataList.Add(cityData);

		// Reims
		stageList = new List<StageData>();
		// A new dictionary per stage keeps each stage's found flags apart.
		objects = new Dictionary<String, bool> ();
		objects.Add("reims_item_1", false);
		objects.Add("reims_item_5", false);
		stageList.Add(new StageData("reims_ext", objects));
		objects = new Dictionary<String, bool>();
		objects.Add("reims_item_2", false);
		objects.Add("reims_item_3", false);
		objects.Add("reims_item_4", false);
		stageList.Add(new StageData("reims_int", objects));
		cityData = new CityData("Reims", stageList, CityData.CityState.NotUnlocked);
		cityData.FreeAccess = true;
		this.CityDataList.Add(cityData);

		// If
		stageList = new List<StageData>();
		objects = new Dictionary<String, bool> ();
		objects.Add("if_item_1", false);
		stageList.Add(new StageData("if_ext", objects));
		objects = new Dictionary<String, bool> ();
		objects.Add("if_item_2", false);
		stageList.Add(new StageData("if_ext2", objects));
		objects = new Dictionary<String, bool>();
		objects.Add("if_item_4", false);
		objects.Add("if_item_3", false);
		stageList.Add(new StageData("if_int", objects));
		cityData = new CityData("If", stageList, CityData.CityState.NotUnlocked);
		cityData.FreeAccess = false;
		this.CityDataList.Add(cityData);		

		// Angers
		stageList = new List<StageData>();
		objects = new Dictionary<String, bool>();
		objects.Add("angers_item_1", false);
		objects.Add("angers_item_2", false);
		objects.Add("angers_item_3", false);
		stageList.Add(new StageData("angers_ext", objects));
		objects = new Dictionary<String, bool>();
		objects.Add("angers_item_4", false);
		objects.Add("angers_item_5", false);
		stageList.Add(new StageData("angers_int", objects));
		cityData = new CityData("Angers", stageList, CityData.CityState.NotUnlocked);
		cityData.FreeAccess = false;
		this.CityDataList.Add(cityData);	

		// Azay
		stageList = new List<StageData>();
		objects = new Dictionary<String, bool>();
		objects.Add("azay_item_1", false);
		objects.Add("azay_item_2", false);
		stageList.Add(new StageData("azay_ext", objects));
		objects = new Dictionary<String, bool>();
		objects.Add("azay_item_3", false);
		objects.Add("azay_item_4", false);
		objects.Add("azay_item_5", false);		
		stageList.Add(new StageData("azay_int", objects));		
		cityData = new CityData("Azay", stageList, CityData.CityState.NotUnlocked);
		cityData.FreeAccess = false;
		this.CityDataList.Add(cityData);

		// Rambouillet
		stageList = new List<StageData>();
		objects = new Dictionary<String, bool>();
		stageList.Add(new StageData("rambouillet_ext", objects));
		objects = new Dictionary<String, bool>();
		objects.Add("rambouillet_item_1", false);
		objects.Add("rambouillet_item_2", false);
		objects.Add("rambouillet_item_3", false);		
		objects.Add("rambouillet_item_4", false);
		objects.Add("rambouillet_item_5", false);
		stageList.Add(new StageData("rambouillet_int", objects));
		cityData = new CityData("Rambouillet", stageList, CityData.CityState.NotUnlocked);
		cityData.FreeAccess = false;
		this.CityDataList.Add(cityData);
	}
}
