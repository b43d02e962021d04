/*
 * Opens child Popup components by name and counts how many are open. The click blocker fades out
 * when the first popup opens and fades back in when the count returns to zero. Start activates the
 * tablet or mobile popup root from the screen diagonal, then collects the popups.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
	public ClickBlockerFader ClickBlocker;
	
	private Popup[] _registeredPopup;
	private int numPopupDisplayed = 0;
	private AudioSource _audioSource;
	public AudioClip FallSound;

	public GameObject PopupMobile;
	public GameObject PopupTablette;
	public GameObject PopupDesktop;
	public GameObject Flag;

	public void Start()
	{
		int screenInch = 7;
		float diagonalWidth = Screen.width/Screen.dpi;
		float diagonalHeight = Screen.height/Screen.dpi;
		int finalInch = (int)Mathf.Sqrt(diagonalWidth*diagonalWidth + diagonalHeight*diagonalHeight);
		//tablette det
		if(finalInch >= screenInch)
		{
			PopupTablette.SetActive(true);
		}
		else
		{
			PopupMobile.SetActive(true);
		}
		

		_audioSource = gameObject.GetComponent<AudioSource>();
		// GetComponentsInChildren skips inactive children by default, so this must run after a
		// popup root is activated above.
		_registeredPopup = GetComponentsInChildren<Popup>();
	}

	public void AddPopup(string popupName)
	{

		// The first popup with a matching name opens; no match only logs an error.
		for (int i = 0; i < _registeredPopup.Length; i++)
		{
			Popup p = _registeredPopup[i];
			if (p.PopupName == popupName) {
				_addPopup(p);
				return;
			}
		}

		Debug.LogError("No Popup registered for :" + popupName);
	}

	private void _addPopup(Popup popup) {

		// The flag is hidden while an in-app popup is open and shown again when it closes.
		if ( Flag != null ) {
			if ( popup.PopupName == "InAppPopupTablette" || popup.PopupName == "InAppPopupMobile")
			Flag.SetActive(false);
		}


		if (numPopupDisplayed == 0) {
			ClickBlocker .FadeOut();
		}

		
		_audioSource.clip = FallSound;
		_audioSource.Play();

		popup.ShowPopup();
		// The handler added here is removed in _onPopupClosed, which keeps the count balanced.
		popup.OnPopupComplete += _onPopupClosed;
		numPopupDisplayed ++;
	}

	private void _onPopupClosed(Popup popup) {

		if ( Flag != null ) {
			if ( popup.PopupName == "InAppPopupTablette" || popup.PopupName == "InAppPopupMobile")
			Flag.SetActive(true);
		}

		popup.OnPopupComplete -= _onPopupClosed;
		numPopupDisplayed--;
		if (numPopupDisplayed <= 0) {
			ClickBlocker .FadeIn();
		}
	}
}
