/*
 * Sends "DATA_LOADED" to this object's PlayMaker FSM once game data exists, either at once or when
 * OnDataInitialized fires; the handler is removed after it sends the event and when the object is
 * destroyed.
 */
using UnityEngine;

public class PreloaderHandler : MonoBehaviour
{
	private PlayMakerFSM _fsm;
	// Use this for initialization
	void Awake () {
		_fsm = GetComponent<PlayMakerFSM>();
	}

	public void HandleFirstDataLoad() {
		if ( DataManager.Instance != null && DataManager.Instance.GetGameData() != null ) {
			_dataLoadingComplete();
		} else {
			DataManager.OnDataInitialized += _dataLoadingComplete;
		}
	}

	private void _dataLoadingComplete() {
		_fsm.SendEvent("DATA_LOADED");
		DataManager.OnDataInitialized -= _dataLoadingComplete;
	}

	void OnDestroy() {
		DataManager.OnDataInitialized -= _dataLoadingComplete;
	}
}
