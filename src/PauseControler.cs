/*
 * Freezes the scene by hiding the camera, UI and input objects and setting Time.timeScale to 0.
 * Update restores them once SceneControler's shared isPaused flag turns false while this
 * controller is paused.
 */
using UnityEngine;

public class PauseControler : MonoBehaviour {
	
	public GameObject mainUI;
	public GameObject inputManager;
	public GameObject mainCamera;
	private SceneControler _sceneControler;
	
	public bool _isPaused;
	float _timeScaleSave;
	
	void Start () {
		_timeScaleSave = Time.timeScale;
		_isPaused = false ;
		_sceneControler = SceneControler.Instance;
	}
		
	private void isPause(){
		mainCamera.SetActive(false);
		mainUI.gameObject.SetActive(false);
		inputManager.gameObject.SetActive(false);
		
		_isPaused  = true ;
    	_sceneControler.isPaused  = true ;
		// Saved just before zeroing so that isResume restores the previous scale rather than 1.
		_timeScaleSave = Time.timeScale;
		
		Time.timeScale = 0f;
	}
	
	private void isResume(){
		mainCamera.SetActive(true);
		mainUI.gameObject.SetActive(true);
		inputManager.gameObject.SetActive(true);
		
		_isPaused = false ;
		
		Time.timeScale = _timeScaleSave;
	}
	
	void Update(){
		if (_isPaused && _isPaused != _sceneControler.isPaused ) {
			isResume();	
		} 
	}
}
