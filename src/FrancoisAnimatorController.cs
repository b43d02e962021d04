/*
 * Hides the scene object named "hat" by zeroing its sprite alpha and later restores it; LoseHat
 * must run first, because SetAlphaHat needs the renderer it caches.
 */
using UnityEngine;

public class FrancoisAnimatorController : MonoBehaviour
{
	private Animator _animator;

	private SpriteRenderer hat;

	public void Start()
	{
		_animator = GetComponent<Animator>();
	}

	public void LoseHat()
	{
		_animator.Play("Idle");
		GameObject hatObject = GameObject.Find("hat");
		hat = hatObject.GetComponent<SpriteRenderer>();
		Color32 color = hat.color;
		// Alpha 0 makes the sprite invisible while the object stays active and findable.
		color.a = 0;
		hat.color = color;
	}

	public void GetHatBack()
	{
		LevelController.instance.GetFSM().FsmVariables.GetFsmBool("FrancoisGotHat").Value = true;
		_animator.SetTrigger("take_hat");
	}

	public void SetAlphaHat()
	{
		if (hat != null)
		{
			Color32 color = hat.color;
			color.a = 255;
			hat.color = color;
		}
		else
		{
			Debug.LogError("The hat has not been removed yet");
		}
	}
}
