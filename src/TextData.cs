using UnityEngine;


public class TextData : MonoBehaviour {

	public string Token = "default";
	private BannerManager _bm;

	// Use this for initialization
	void Start () {
		// Needs a GameObject named "banner" with a BannerManager in the scene at Start.
		_bm = GameObject.Find("banner").GetComponent<BannerManager>();
	}


	private void displayText(){
		_bm.SetToken(Token);

		_bm.StartAnim();
	}

	
	// Update is called once per frame
	void Update () {
		
		
	}
}
