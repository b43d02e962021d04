using UnityEngine;

public class initPosPanel : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		RectTransform _rect = gameObject.GetComponentInParent<RectTransform>();
		// The height value is computed but never used.
		float height = Camera.main.orthographicSize * Screen.width / Screen.height;
		// Moves the panel up by the height of the nearest RectTransform on this object or a
		// parent, which may be its own.
		Vector3 newPos = new Vector3(transform.position.x,transform.position.y + _rect.rect.height,transform.position.z);
		transform.position = newPos;
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
