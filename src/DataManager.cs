/*
 * Persistent singleton that owns the GameData. It reads and writes that data as a binary file
 * under persistentDataPath and raises OnDataInitialized once the data is ready. The first instance
 * survives scene loads, and later copies destroy themselves in Awake. With ForceDebugData, fresh
 * defaults are built and the save file is never read. GetGameData returns null until Awake has
 * filled the data.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;

public class DataManager : MonoBehaviour {
	public delegate void DataInitialized();
	public static event DataInitialized OnDataInitialized;
	private const String _extension = ".dat";

	public static DataManager _instance;

	private GameData _gameData;

	public bool ForceDebugData = true;
	public String DataFileName = "GameData";

	public static DataManager Instance
	{
		get
		{ 
			return _instance;
		}
	}

	public void Awake()
	{
		DontDestroyOnLoad (gameObject);

		// A duplicate is detected only after DontDestroyOnLoad, and then its whole object is
		// destroyed.
		if (_instance != null) {
			Destroy (gameObject);
			return;
		}
		_instance = this;
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
		
		if (ForceDebugData) {
			this._gameData = new GameData();
			this._gameData.GenerateDefaultGameData();
			// The event may have no subscribers, hence the null check. Listeners that subscribe
			// after Awake miss this call.
			if (OnDataInitialized != null) {
				OnDataInitialized.Invoke();
			}
		}
		else {
			LoadData();
		}
	}

	public void SaveData() {
		if (_gameData != null) {		
			BinaryFormatter bf = new BinaryFormatter ();
			// FileMode.Create overwrites any older save, for example
			// <persistentDataPath>/GameData.dat.
			FileStream file = File.Open (Application.persistentDataPath + "/" + DataFileName + _extension, FileMode.Create);
			try {
				bf.Serialize (file, _gameData);
			} finally {
				file.Close ();
			}
		}
	}

	/// <summary>
	/// Rebuilds the defaults but keeps the purchase, music and locale settings, then saves. It
	/// needs _gameData to be set already.
	/// </summary>
	public void ResetData() {
		bool GameBoughtTMP = this._gameData.GameBought;
		bool MusicIsOnTMP = this._gameData.MusicIsOn;
		string localTMP = this._gameData.Local;
		this._gameData = new GameData();
		this._gameData.GenerateDefaultGameData();
		this._gameData.GameBought = GameBoughtTMP;
		this._gameData.MusicIsOn = MusicIsOnTMP;
		this._gameData.Local = localTMP;
		this.SaveData();
	}

	public void LoadData() {
		if (File.Exists (Application.persistentDataPath + "/" + DataFileName + _extension)) {
			BinaryFormatter bf = new BinaryFormatter ();
			// The binder limits which types the file may create during Deserialize.
			bf.Binder = new GameDataBinder ();
			FileStream file = File.Open (Application.persistentDataPath + "/" + DataFileName + _extension, FileMode.Open);
			try {
				// A read or type error is thrown out of LoadData, and OnDataInitialized is then
				// not raised.
				this._gameData = (GameData)bf.Deserialize (file);
			} finally {
				file.Close ();
			}
		} else {
			this._gameData = new GameData();
			this._gameData.GenerateDefaultGameData();
		}
		if (OnDataInitialized != null) {
			OnDataInitialized.Invoke();
		}
	}

	public GameData GetGameData() {
		if (this._gameData != null) {
			return this._gameData;
		}
		return null;
	}

	// Only lets the save file's own data types be read back
	private sealed class GameDataBinder : SerializationBinder {
		/// <summary>
		/// Allows only GameData, CityData, StageData and their nested enums (named with "+") from
		/// GameData's assembly, plus System.Collections.Generic types, string, bool and int from
		/// mscorlib. Any other type throws SerializationException and stops the load.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName) {
			bool allowed;
			if (assemblyName == typeof(GameData).Assembly.FullName) {
				allowed = typeName == "GameData" || typeName == "CityData" || typeName == "StageData"
					|| typeName == "CityData+CityState" || typeName == "StageData+StageState";
			} else if (assemblyName.StartsWith("mscorlib")) {
				allowed = typeName.StartsWith("System.Collections.Generic.") || typeName == "System.String"
					|| typeName == "System.Boolean" || typeName == "System.Int32";
			} else {
				allowed = false;
			}
			if (!allowed) {
				throw new SerializationException("Unexpected type in save data: " + typeName);
			}
			// Resolves the allowed type from its assembly-qualified name.
			return Type.GetType(typeName + ", " + assemblyName);
		}
	}
}
