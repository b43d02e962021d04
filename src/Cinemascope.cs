/*
 * Relays the end of the cinemascope in and out animations to subscribers through two events,
 * raising each only when a handler is attached.
 */
using UnityEngine;

public class Cinemascope : MonoBehaviour
{
	// Public Events
	public event OnAnimationComplete OnCinemascopeInComplete;
	public event OnAnimationComplete OnCinemascopeOutComplete;

	public delegate void OnAnimationComplete();

	public void AnimationEventInComplete()
	{
		if (OnCinemascopeInComplete != null)
		{
			OnCinemascopeInComplete();
		}
	}

	public void AnimationEventOutComplete()
	{
		if (OnCinemascopeOutComplete != null)
		{
			OnCinemascopeOutComplete();
		}
	}
}
