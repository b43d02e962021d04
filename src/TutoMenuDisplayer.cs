using UnityEngine;
using UnityEngine.UI;
using System.Collections;


/// <summary>
/// Moves a menu tip panel 200 units on screen; shown and hidden is tracked so each shift happens
/// once.
/// </summary>
public class TutoMenuDisplayer : MonoBehaviour {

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

		// The language file is loaded only once, by whichever displayer starts first.
		if (!_textMng.IsFileLoaded()) {
			_textMng.LoadLanguage(filename);
		}

		_text = GameObject.Find("TextTutoMenu").GetComponent<Text>();
		pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		pos.y += 200;
		transform.position = pos;
	}

	public void displayToken(string token) {
		_text.text = _textMng.GetText(token);

		// Like hide, the panel moves only when it is not shown yet.
		if (!_textDisplayed) {
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			pos.y += -200;
			transform.position = pos;
			_textDisplayed = true;
		}
	}

	public void hide() {
		if (_textDisplayed) {
			Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			pos.y += 200;
			transform.position = pos;
			_textDisplayed = false;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
