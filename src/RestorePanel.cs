/*
 * A popup that shows restore progress: a "Loading" indicator during SetLoading, then the
 * "ResetSaveOk" button and a message on RestoreComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestorePanel : Popup {
	private GameObject _loading;
	private GameObject _buttonOk;
	private Text _messageText;

	protected override void Awake()
	{
		base.Awake();

		// Only direct children are matched by name, and all three must exist because Awake uses
		// them right after.
		foreach ( Transform child in transform ) {
			if ( child.gameObject.name == "Loading" ) {
				_loading = child.gameObject;
			} else if ( child.gameObject.name == "ResetSaveOk" ) {
				_buttonOk = child.gameObject;
			} else if ( child.gameObject.name == "Message" ) {
				_messageText = child.gameObject.GetComponent<Text>();
			}
		}

		_loading.SetActive(false);
		_buttonOk.SetActive(false);
		_messageText.text = string.Empty;
	}

	public void RestoreComplete( string message ) {
		_loading.SetActive(false);
		_buttonOk.SetActive(true);
		_messageText.text = message;
	}

	public void SetLoading() {
		_loading.SetActive(true);
		// Sets the "moving" parameter on the indicator's Animator so its animation runs while
		// loading.
		_loading.GetComponentInChildren<Animator>().SetBool("moving", true);
		_buttonOk.SetActive(false);
		_messageText.text = string.Empty;
	}
}
