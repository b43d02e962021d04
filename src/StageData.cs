/*
 * Serializable record of one stage: its name, progress state and a map from hidden-object token to
 * found flag. It is saved inside CityData's stage list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class StageData 
{
	public enum StageState {
		
		NotStarted = 0,
		InProgress = 1,
		Completed = 2,
	}
	
	public String Name;
	
	public Dictionary<String, bool> HiddenObjects;

	public StageState State;

	public StageData (String pName, Dictionary<String, bool> pHiddenObjects, StageState pState) {
		this.Name = pName;
		// The dictionary is stored by reference, so the caller and the stage share it.
		this.HiddenObjects = pHiddenObjects;
		this.State = pState;
	}
	
	public StageData (String pName, Dictionary<String, bool> pHiddenObjects) :
		this (pName, pHiddenObjects, StageState.NotStarted) {}

	public StageData (String pName) : this (pName, new Dictionary<String, bool>(), StageState.NotStarted) {}

	/// <summary>
	/// A known token is set to true. If it was already true, an error is logged and it is set
	/// again. An unknown token only logs, and no key is added.
	/// </summary>
	public void HiddenObjectFound(String hiddenObjectName) {
		if (this.HiddenObjects.ContainsKey(hiddenObjectName)) {

			if (this.HiddenObjects[hiddenObjectName]) {
				Debug.LogError("This object was already found :" + hiddenObjectName);
			} 
			this.HiddenObjects[hiddenObjectName] = true;
		} else {
			Debug.LogError("No hidden object: " + hiddenObjectName + " referred in the stage: " +this.Name);
		}
	}
}
