using UnityEngine;

public class AnimationTrigger : MonoBehaviour 
{
	public string AnimationName;
	public bool StopCharacter;
	private Animator _animator;
	
	public void OnTriggerEnter2D (Collider2D coll)
	{
            _animator = coll.gameObject.GetComponentInChildren<Animator>();
            if (_animator)
            {
                _animator.SetTrigger(AnimationName);
            }
            if (StopCharacter && coll.gameObject.GetComponentInChildren<Character>())
            {
                coll.gameObject.GetComponentInChildren<Character>().Stop();
            }
	}
    
	public void OnTriggerExit2D (Collider2D coll)
	{
		// The stop goes to the animator of the collider that leaves, not of the last one in.
		_animator = coll.gameObject.GetComponentInChildren<Animator>();
		if (_animator)
		{
			// The animator needs a matching "stop" trigger, for example stopWave for Wave.
			_animator.SetTrigger("stop" + AnimationName);
		}
	}
}
