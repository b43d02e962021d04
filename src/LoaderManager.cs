/*
 * Loads the next scene asynchronously behind a loading screen that shows percent progress.
 * Activation is held for 2.5 seconds once loading reaches 90 percent. The cutscene scene is loaded
 * until SceneLoaderHandler reports it as played; after that the stage scene is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class LoaderManager : MonoBehaviour {

	// Private
	string _loadSceneName;
	Text _textLoader;
	int _loadProgress=0;
	AsyncOperation _async = null;

	// Use this for initialization
	void Start () {

		if (!SceneLoaderHandler.Instance.IsCutescenePlayed())
			_loadSceneName = "scn_cutscene"; 
		else 
			_loadSceneName = "scn_" + SceneLoaderHandler.Instance.GetStageToLoad ();


	    _textLoader = GameObject.Find ("TextLoader").GetComponent<Text>();
		Debug.Log ("load name = " + _loadSceneName);
	}
	
	// Update is called once per frame
	void Update () {
		// The coroutine assigns _async before its first yield, so only one load is started.
		if (_async == null)
			StartCoroutine (_displayLoadingScreen (_loadSceneName));
	}

	IEnumerator _displayLoadingScreen (string level)
	{
		_async = Application.LoadLevelAsync(_loadSceneName);
		_async.allowSceneActivation = false;
		// Progress stops at 0.9 while activation is held, so dividing by 0.9 scales it to 100; a
		// progress of 0.45 shows 50%.
		_loadProgress = (int)(((_async.progress*100.0f)/0.9f));
		_textLoader.text = _loadProgress + "%";
		
		while (!_async.isDone) 
		{	
			_loadProgress = Mathf.RoundToInt(((_async.progress*100.0f)/0.9f));
			_textLoader.text = _loadProgress + "%";
			
			if (_async.progress >= 0.9f){
				yield return new WaitForSeconds(2.5f);
				_async.allowSceneActivation = true;
			} 
			
			yield return new WaitForEndOfFrame ();
		}
	}
}
