using UnityEngine;

public class AnimationTrigger : MonoBehaviour 
{
	public string AnimationName;
	public bool StopCharacter;
	private Animator _animator;
	
	public void OnTriggerEnter2D (Collider2D coll)
	{
            // The animator stays for the exit event; a second collider entering replaces it.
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
		if (_animator)
		{
			// The animator needs a matching "stop" trigger, for example stopWave for Wave.
			_animator.SetTrigger("stop" + AnimationName);
		}
	}
}
