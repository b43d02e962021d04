using UnityEngine;

/// <summary>
/// Triggers the tutorial text through methods with no callers here, such as messaging or PlayMaker.
/// </summary>
public class TutoTextController : MonoBehaviour {

	private TutoTextDisplayer _dtt;

	public string Token = "default";

	// Use this for initialization
	void Start () {
		// Needs an object named TextTutoDisplayer in the scene when this starts.
		_dtt = GameObject.Find("TextTutoDisplayer").GetComponent<TutoTextDisplayer>();
	}
	
	void displayToken() {
		_dtt.displayToken(Token);
	}

	void hide() {
		_dtt.hide();
	}

	// Update is called once per frame
	void Update () {
	
	}
}
