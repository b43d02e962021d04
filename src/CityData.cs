/*
 * Serializable record of one city: its name, unlock state, stages and a free-access flag, stored
 * inside GameData's city list. The shorter constructors default to NotUnlocked and an empty stage
 * list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CityData
{
	public enum CityState {
		
		NotUnlocked = 0,
		Unlocked = 1,
		Completed = 2,
	}

	public String Name;
	
	public CityState State;
	
	public List<StageData> StageList;

	/// <summary>
	/// No constructor sets this flag, so it stays false unless assigned.
	/// </summary>
	public bool FreeAccess;
	
	public CityData(String pName, List<StageData> pStageList, CityState pState) {
		this.Name = pName;
		this.State = pState;
		this.StageList = pStageList;
	}
	
	public CityData(String pName, List<StageData> pStageList) :
		this (pName, pStageList, CityState.NotUnlocked) {}

	public CityData (String pName) : this (pName, new List<StageData>(), CityState.NotUnlocked) {}
}
