/*
 * Holds a public Clickable flag with setters that raise and clear it.
 */
using UnityEngine;

public class InteractiveObject : MonoBehaviour
{
	public bool Clickable;

	public void SetClickable()
	{
		Clickable = true;
	}

	public void SetUnclickable()
	{
		Clickable = false;
	}
}
