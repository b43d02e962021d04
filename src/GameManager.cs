/*
 * Holds app-wide audio and locale settings and builds Resources-relative folder paths for the
 * chosen language. Awake applies screen, frame-rate and time-scale settings. It then reads the
 * saved music flag from DataManager, at once if game data already exists, or later through
 * OnDataInitialized. setIsMusicOn mutes or unmutes through AudioListener.volume and writes the
 * flag back to the save. The static path getters read the saved Local code and fall back to
 * "en_US" while no game data is loaded, so a path such as "local/fr_FR/img/" depends on
 * DataManager being ready.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

	public static string DefaultLanguage = "en_US";
	public static string Language;

	private static string _sound = "sounds/";

	private static string _initPath = "Assets/Resources/";

    public bool IsMusicOn = true;
    public bool IsFXOn;

	void Awake()
	{
		// -1 is SleepTimeout.NeverSleep, so the device screen stays on while the game runs.
		Screen.sleepTimeout = -1;
		
		// Holds the SystemLanguage enum name, such as "French", not the "fr_FR" form that the path
		// getters read from the save.
		Language = Application.systemLanguage.ToString ();

		Application.targetFrameRate = 60;
		Time.timeScale = 1f;

		//We verify if DataManager already initalized
		if( DataManager.Instance != null && DataManager.Instance.GetGameData() != null ) {
			_initSound();
		} else {
			//Else we register to initialisation event
			DataManager.OnDataInitialized += _initSound;
		}
	}

	/// <summary>
	/// Runs either directly from Awake or as the OnDataInitialized handler; unsubscribing below
	/// stops later data events from calling it again. Muting sets the global listener volume, so
	/// effects go silent along with music.
	/// </summary>
	private void _initSound() {
		IsMusicOn = DataManager.Instance.GetGameData().MusicIsOn;

		if (IsMusicOn) {
			AudioListener.volume = 1f;
		}
		else {
			AudioListener.volume = 0f;
		}

		DataManager.OnDataInitialized -= _initSound;

		//We try to sync music toggle
		GameObject goMusic = GameObject.Find("MusicToggle");
		// The toggle may be absent from the current scene; when it is found, its PlayMaker FSM is
		// told that the game data changed.
		if (goMusic) {
			PlayMakerFSM fsm = goMusic.GetComponent<PlayMakerFSM>();
			fsm.SendEvent("GAME_DATA_UPDATED");
		}
	}

	// Use this for initialization
	void Start()
	{
		// When a second GameManager starts, the older one's object is destroyed and the newer one
		// takes over the static instance.
		if (instance == null)
			instance = this;
		else {
			Destroy (instance.gameObject);
			instance = this;
		}
	}

    /// <summary>
    /// Unlike setIsFXOn, this applies the volume and saves the flag through DataManager at once.
    /// </summary>
    public void setIsMusicOn(bool flag)
    {
        this.IsMusicOn = flag;

        if (flag)
        {
			AudioListener.volume = 1f;
        }
        else
        {
			AudioListener.volume = 0f;
        }

        //Sauvegarde des données
        DataManager.Instance.GetGameData().MusicIsOn = flag;
        DataManager.Instance.SaveData();
    }

    public bool GetIsMusicOn()
    {
        return IsMusicOn;
    }

    public void setIsFXOn(bool flag)
    {
        this.IsFXOn = flag;
    }

    public bool GetIsFXOn()
    {
        return IsFXOn;
    }

	private static string GetResourcesPathByDefaultLanguage() {
		return "local/" + DefaultLanguage + "/";
	}

	private static string GetResourcesPathByLanguage() {

		string language = "en_US";

		if ( DataManager.Instance != null && DataManager.Instance.GetGameData() != null ) {
			language = DataManager.Instance.GetGameData().Local;
		}

		return "local/" + language + "/";
	}

	public static string GetResourcesPathImages() {
		return GetResourcesPathByLanguage() + "img/";
	}

	/// <summary>
	/// Only fr_FR has its own sounds; every other language, or no save data loaded yet, uses the
	/// DefaultLanguage folder, such as "local/en_US/sounds/".
	/// </summary>
	public static string GetResourcesPathSounds() {
		if ( DataManager.Instance == null || DataManager.Instance.GetGameData() == null || DataManager.Instance.GetGameData().Local != "fr_FR" ) {
			return GetResourcesPathByDefaultLanguage() + _sound;
		} else {
			return GetResourcesPathByLanguage() + _sound;
		}
	}

	public static string GetResourcesPathTexts() {
		return GetResourcesPathByLanguage() + "txt/";
	}
	
	void Update()
	{
		
	}
}
