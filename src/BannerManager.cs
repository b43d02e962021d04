using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's banner: shows a token's text with its animation, and at the animation's end sends the
/// callback with the token.
/// </summary>
public class BannerManager : MonoBehaviour {

	private Text _text;
	private Animator _animator;
	private string _token;
	private GameObject _callBackTarget;
	private string _callBackName;

	void Awake()
	{
		_text = GetComponent<Text>();
		_animator = GetComponent<Animator>();
	}

	public void SetToken(string token)
	{
		_token = token;
		_text.text = TextManager.Instance.GetText(token);
	}

	public void StartAnim()
	{
		_animator.SetTrigger("show");
	}

	public void DisplayText(string token, GameObject target, string callBackName)
	{
		_callBackTarget = target;
		_callBackName = callBackName;
		SetToken(token);
		StartAnim();
	}

	/// <summary>
	/// The banner animation's end event; the callback is sent once.
	/// </summary>
	public void BannerAnimComplete()
	{
		if (_callBackTarget != null && _callBackName != null) {
			GameObject target = _callBackTarget;
			string callBackName = _callBackName;
			_callBackTarget = null;
			_callBackName = null;
			target.SendMessage(callBackName, _token);
		}
	}
}
