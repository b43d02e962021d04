/*
 * Sets up a stage with two switchable player characters, Francois and Spark, and bridges PlayMaker
 * FSM actions to the HUD, input, camera and saved game data. Start registers the first instance as
 * a static singleton, looks up scene services, picks the starting character and sends START_STAGE
 * to the FSM. Later FSM or animation callbacks call the public methods, which mostly forward to
 * the HUD or input manager or set FSM variables whose names are built from a token. Subclasses
 * override Start and must call base.Start so the cached references exist.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PlayMakerFSM))]
public class LevelController : MonoBehaviour {

	
	/// <summary>
	/// Set by the first controller's Start; any later controller removes itself instead.
	/// </summary>
	public static LevelController instance;

	public const string FRANCOIS = "Francois";
	public const string SPARK = "Spark";
	
	protected CameraTargetFollower _targetFollower;
	protected InputManager _inputManager;
	protected string _currentPlayer;
	protected Francois _francois;
	protected PlayMakerFSM FSM;
	protected HUDManager _hud;
	protected Spark _spark;

	public string CityName;
	public string StageName;
	public string StartingCharacterName;
	public AudioClip SparkAudioSource;
	public AudioClip FrancoisAudioSource;

	public bool FrancoisActivated = true;
	public bool SparkActivated = true;

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start () {
		// A second controller destroys only this component, not its GameObject, and returns before
		// touching any shared state.
		if(instance == null)
			instance = this;
		else
		{
			Destroy(this);
			return;
		}

		// FindObjectOfType returns the first active match; all five services must be present in
		// the scene for the calls below.
		_inputManager = FindObjectOfType<InputManager>();
		_francois = FindObjectOfType<Francois>();
		_targetFollower = FindObjectOfType<CameraTargetFollower>();
		_spark = FindObjectOfType<Spark>();
		_hud = FindObjectOfType<HUDManager>();
		FSM = GetComponent<PlayMakerFSM>();
		
		// Hides the switch button first; it is shown again below only when both characters are
		// enabled.
		_hud.ShowButton(null);
		FSM.FsmVariables.GetFsmString("CurrentPlayer").Value = StartingCharacterName;
		if(!FrancoisActivated){
			_francois.gameObject.SetActive(false);
		}
		if(!SparkActivated){
			_spark.gameObject.SetActive(false);
		}
		// Any name other than the Francois constant selects Spark.
		if(StartingCharacterName != null)
		{
			if(StartingCharacterName == FRANCOIS)
			{
				_inputManager.ChangeTarget(_francois.GetComponent<Character>());
				_targetFollower.toFollow = _francois.gameObject;
			}
			else
			{
				_inputManager.ChangeTarget(_spark.GetComponent<Character>());
				_targetFollower.toFollow = _spark.gameObject;
				// Spark follows Francois by default; while Spark is the player its FollowTarget is
				// disabled.
				_spark.DesactivateFollowScript();
			}
			// With either character disabled there is nothing to switch to, so no button;
			// otherwise the button names the other character, e.g. starting as Spark shows
			// Francois.
			if(!SparkActivated || !FrancoisActivated){
				_hud.ShowButton(null);
			}else{
				_hud.ShowButton((StartingCharacterName == FRANCOIS) ? SPARK : FRANCOIS);
			}
			FSM.FsmVariables.GetFsmString("CurrentPlayer").Value = StartingCharacterName;
		}

		// audio is the legacy Component.audio shortcut to each character's AudioSource.
		_francois.audio.clip = FrancoisAudioSource;
		_spark.audio.clip = SparkAudioSource;
		FSM.SendEvent("START_STAGE");

		// Runs after START_STAGE is sent and removes every HiddenObjectInGame whose token is
		// already recorded as found for this city and stage.
		_removeFindHiddenObject();
	}

	/// <summary>
	/// Remove the already find hiddenObject out of the stage
	/// </summary>
	private void _removeFindHiddenObject(){
		HiddenObjectInGame[] hList = FindObjectsOfType<HiddenObjectInGame>();
		foreach(HiddenObjectInGame h in hList ){
			if(IsHiddenObjectFound(h.Token)){
				Destroy(h.gameObject);
			}
		}
	}

	/// <summary>
	/// Initialises the hidden object. Destroy passed objects
	/// </summary>
	private void _initHiddenObject(){
		// Reaches the same outcome as _removeFindHiddenObject but reads the stage's token-to-found
		// entries directly: matches are collected first, then destroyed.
		GameData gm = DataManager.Instance.GetGameData();

		CityData city = gm.GetCityDataByName(CityName);
		StageData stage = gm.GetStageDataByName(StageName,city);

		HiddenObjectInGame[] hList = FindObjectsOfType<HiddenObjectInGame>();

		List<HiddenObjectInGame> hMatching = new List<HiddenObjectInGame>();
		foreach(HiddenObjectInGame h in hList ){
			foreach(KeyValuePair<string,bool> entry in stage.HiddenObjects ){
				// Only entries whose value is true count as found.
				if(entry.Key == h.Token && entry.Value){  //if is equal
					hMatching.Add(h);	//add to a list
				}
			}
		}
		// Drains the list from the front; Destroy is deferred, so each object stays valid until
		// the frame ends.
		while(hMatching.Count>0){  //we destroy
			Destroy(hMatching[0].gameObject);
			hMatching.Remove(hMatching[0]);
		}
	}

	/// <summary>
	/// Gets the FSM.
	/// </summary>
	/// <returns>The FSM.</returns>
	public PlayMakerFSM GetFSM()
	{
		return FSM;
	}

	/// <summary>
	/// Changes the player.
	/// </summary>
	/// <param name="newPlayer">New player.</param>
	public void ChangePlayer (string newPlayer)
	{
		// Any other name only logs an error and leaves the current player unchanged.
		if(newPlayer == FRANCOIS || newPlayer == SPARK)
		{
			_currentPlayer = newPlayer;
			if(_currentPlayer == SPARK)
			{
				_inputManager.ChangeTarget(_spark.GetComponent<Character>());
				_targetFollower.ChangeTarget(_spark.gameObject);
				_hud.ShowButton(FRANCOIS);

				// The controlled Spark stops following and moves to the Salamandre layer; handing
				// control back to Francois re-enables following and switches Spark to the
				// SalamandreFollower layer.
				_spark.DesactivateFollowScript();

				_spark.gameObject.layer = LayerMask.NameToLayer("Salamandre");
			}
			else if(_currentPlayer == FRANCOIS)
			{
				_inputManager.ChangeTarget(_francois.GetComponent<Character>());
				_targetFollower.ChangeTarget(_francois.gameObject);
				_hud.ShowButton(SPARK);

				_spark.ActivateFollowScript();
				_spark.gameObject.layer = LayerMask.NameToLayer("SalamandreFollower");
			}
			// Keeps the FSM's CurrentPlayer in step with the switch, as Start does.
			FSM.FsmVariables.GetFsmString("CurrentPlayer").Value = _currentPlayer;
		}
		else
		{
			Debug.LogError("The player can only be 'Francois' or 'Spark', "+newPlayer+" is not a correct value");
		}

	}

	/// <summary>
	/// Signals at the Gamedata that the hiddenObject was found
	/// </summary>
	/// <param name="objectName">Object name.</param>
	public void HiddenObjectFound(string objectName){
		// Records the find and saves at once rather than waiting for stage completion.
		DataManager.Instance.GetGameData().HiddenObjectFound(objectName,CityName,StageName);
		DataManager.Instance.SaveData();
	}

	//Button switch
	public void ShowButton(string btnName)
	{
		_hud.ShowButton(btnName);
	}

	//Inputs
	public void DesactivateControl()
	{
		_inputManager.DesactivateControl();
		_hud.SetEnableButtonSwitch(false);
	}

	public void ReactivateControl()
	{
		_inputManager.ReactivateControl();
		_hud.SetEnableButtonSwitch(true);
	}

	//TutoText
	public void DisplayTutoText(string token)
	{
		_hud.DisplayTutoText(token);
	}

	//BannerText
	public void DisplayBannerText(string token)
	{
		// Defaults the callback to this object's BannerComplete, which the HUD receives by name.
		DisplayBannerText(token, gameObject,"BannerComplete");
	}
	public void DisplayBannerText(string token, GameObject target, string callBackName)
	{
		_hud.DisplayBannerText(token, target, callBackName);
	}

	public void HideTutoText()
	{
		_hud.HideTutoText();
	}

	public void BannerComplete(string token)
	{
		// A token such as Intro sets the FSM bool BannerIntroComplete, so the FSM must declare one
		// bool per banner token.
		FSM.FsmVariables.GetFsmBool("Banner"+token+"Complete").Value = true;
	}

	#region callback
	//Animation
	public void AnimComplete(string animName)
	{
		// An animation name such as Jump sets the FSM bool AnimJumpComplete.
		FSM.FsmVariables.GetFsmBool("Anim"+animName+"Complete").Value = true;
	}
	#endregion

	#region cinemascope mode
	public void ActivateCinemascope(){
		// Entering cinemascope disables input, but leaving it does not restore it;
		// ReactivateControl must be called for that.
		_inputManager.DesactivateControl();
		_hud.ActivateCinemascope();
	}
	public void DesactivateCinemascope(){
		_hud.DesactivateCinemascope();
	}
	#endregion

	#region camera
	/// <summary>
	/// By default both camera followers on the main camera stop; pass false to keep the rail
	/// follower running.
	/// </summary>
	public void DeactivateCameraFollow(bool deactivateRail=true){
		Camera cam = Camera.main;
		CameraTargetFollower cf = cam.GetComponent<CameraTargetFollower>();
		cf.enabled = false;
		if(deactivateRail){
			CameraRailFollower cr = cam.GetComponent<CameraRailFollower>();
			cr.enabled = false;
		}
	}
	public void ActivateCameraFollow(){
		Camera cam = Camera.main;
		CameraTargetFollower cf = cam.GetComponent<CameraTargetFollower>();
		cf.enabled = true;
		CameraRailFollower cr = cam.GetComponent<CameraRailFollower>();
		cr.enabled = true;
	}
	#endregion

	public void SetStageComplete(){
		// Marks the stage completed and saves before loading the next stage, so progress is stored
		// first.
		DataManager.Instance.GetGameData().ChangeStageState(StageData.StageState.Completed, CityName, StageName);
		DataManager.Instance.SaveData();
		SceneLoaderHandler.Instance.LoadNextStage();
	}

	/// <summary>
	/// return if a specific hidden object is found
	/// </summary>
	/// <returns><c>true</c>, if hidden object found, <c>false</c> otherwise.</returns>
	/// <param name="token">Token.</param>
	public bool IsHiddenObjectFound(string token){
		// Argument order here is city, stage, token, unlike HiddenObjectFound, which takes the
		// name first.
		return DataManager.Instance.GetGameData().IsHiddenObjectFound(CityName,StageName,token);
	}

	public void BouncesBtnMenu(){
		_hud.BouncesBtnMenu();
	}
}
