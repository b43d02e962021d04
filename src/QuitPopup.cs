/*
 * A confirm popup that scales in over 0.8 s and scales out on either answer, sending
 * "POPUP_CONFIRMED_YES" or "POPUP_CONFIRMED_NO" to the given FSM. ignoretimescale keeps the tweens
 * running while game time is paused.
 */
using UnityEngine;

public class QuitPopup : Popup {
	
	public PlayMakerFSM FSM;
	
	protected override void PopupInitialization()
	{
		base.PopupInitialization();
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.8f, "ignoretimescale", true));
	}

	public void PopupValidated() {
		HidePopup ();
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time" , 0.8f , "ignoretimescale" , true));
		FSM.SendEvent ("POPUP_CONFIRMED_YES");
	}

	public void PopupCanceled() {
		HidePopup ();
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.8f , "ignoretimescale" , true));
		FSM.SendEvent ("POPUP_CONFIRMED_NO");
	}
}
