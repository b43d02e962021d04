/*
 * Drives a patrolling guard's animator through triggers and turns it around by switching its y
 * rotation between 0 and 180. Start faces it to 180 and starts walking. Idle and Walk are meant to
 * be called from outside, for example by animation events.
 */
using UnityEngine;

public class GuardRoundScript : MonoBehaviour {
	
	private Animator _childAnimator;
	public GameObject guard;
	
	// Use this for initialization
	void Start () {
		_childAnimator = guard.GetComponent<Animator>();
		Vector3 newLook = new Vector3(1.00f, 180.00f, 1.0f);
		this.transform.eulerAngles = newLook;
		_childAnimator.SetTrigger("walking");
        
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Idle() {
		_childAnimator.SetTrigger("idle");
	}
	
	public void Walk() {
		Vector3 newLook;
		// Reverses the facing: above 90 goes to 0, otherwise to 180. The walking trigger then
		// fires.
		if (transform.rotation.eulerAngles.y > 90) {
			newLook = new Vector3(1.00f, 0.00f, 1.0f);
		}
		else {
			newLook = new Vector3(1.00f, 180.00f, 1.0f);
		}
		this.transform.eulerAngles = newLook;
		_childAnimator.SetTrigger("walking");
		
	}
}
