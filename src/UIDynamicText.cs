/*
 * Treats a Text's authored content as a token and shows TextManager's text for it, refreshing the
 * text on re-enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDynamicText : MonoBehaviour
{
	Text _textField;
	private string _token;

	void Start()
	{
		_textField = gameObject.GetComponent<Text>();

		if (_textField.text == string.Empty)
		{
			Debug.Log(string.Format("{0} : Token is undefined", gameObject.name));
		}

		if (_token == null)
		{
			_token = _textField.text;
		}

		_textField.text = TextManager.Instance.GetText(_token);
	}

	public void OnEnable()
	{
		// On the first enable OnEnable runs before Start, so the token is still null and Start
		// does the lookup.
		if (_token != null)
		{
			UpdateText();
		}
	}

	public void UpdateText()
	{
		_textField.text = TextManager.Instance.GetText(_token);
	}

}
