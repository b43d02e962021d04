/*
 * Base popup that plays Animator "show" and "hide" triggers, lets subclasses hook setup and
 * removal, and tells OnPopupComplete subscribers when it hides.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class Popup : MonoBehaviour {

	public delegate void CallBack(Popup popup);
	public event CallBack OnPopupComplete;
	public string PopupName;
	protected Animator _animator;

	protected virtual void Awake() {
		_animator = GetComponent<Animator>();
	}

	protected void PopupComplete() {
		if(OnPopupComplete != null) {
			this.OnPopupComplete(this);
		}
	}

	public void ShowPopup() {
		PopupInitialization();
		this._animator.SetTrigger("show");
	}

	protected virtual void PopupInitialization() {
	}

	public void HidePopup() {
		this._animator.SetTrigger("hide");	
		// Subscribers and PopupRemoved run right after the trigger is set, before the hide
		// animation plays out.
		PopupComplete();
		PopupRemoved();
	}

	protected virtual void PopupRemoved() {

	}
}
