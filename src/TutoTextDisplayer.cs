/*
 * Tutorial text panel that waits 300 units below its place until displayToken raises it.
 * displayToken also shows the localized text for a token and plays the object's sound, and hide
 * lowers the panel again. _textDisplayed pairs the moves so the panel never drifts. Start loads
 * the tutorial text file if TextManager has none loaded yet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class TutoTextDisplayer : MonoBehaviour {

	private TextManager _textMng;
	private ArrayList _texts;
	private Text _text;
	private bool _textDisplayed = false;
	public string filename = "tuto_text.txt";

	// Use this for initialization
	void Start () {

		//init textManager
		_textMng = TextManager.Instance;
		Vector3 pos;

		if (!_textMng.IsFileLoaded()) {
			_textMng.LoadLanguage(filename);
		}

		_text = GameObject.Find("TextTuto").GetComponent<Text>();
		pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		pos.y += -300;
		transform.position = pos;
	}

	public void displayToken(string token) {
		// While the panel is shown, further calls do nothing, and the text is not replaced until
		// hide runs.
		if (!_textDisplayed) {
			// Needs an AudioSource on the same object.
			gameObject.GetComponent<AudioSource>().Play();
			_text.text = _textMng.GetText(token);

			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			pos.y += 300;
			transform.position = pos;
			_textDisplayed = true;
		}
	}

	public void hide() {
		if (_textDisplayed) {
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			pos.y += -300;
			transform.position = pos;
			_textDisplayed = false;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
