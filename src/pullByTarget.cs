/*
 * Carries this object along with Target's horizontal movement: each frame it adds the change in
 * Target's x since the previous frame.
 */
using UnityEngine;

public class pullByTarget : MonoBehaviour {

	public GameObject Target;
	private float savePosX;

	// Use this for initialization
	void Start () {
		savePosX = Target.transform.position.x;
	}
	
	// Update is called once per frame
	void Update () {

		float translationPlat = Target.transform.position.x - savePosX;

		float posX = transform.position.x + translationPlat;
		// The two-argument Vector3 sets z to zero. Example: Target moved from x 4 to 5.5, so this
		// object shifts by +1.5 in x.
		Vector3 newPosition = new Vector3(posX, transform.position.y);
		transform.position = newPosition;
		savePosX = Target.transform.position.x;
	
	}

	public void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Debug.Log("pullByTarget Normal vector we collided at: " + hit.normal);
	}
}
