using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen image behind the popups: shown, it dims the menu and takes its clicks.
/// </summary>
public class ClickBlockerFader : MonoBehaviour {

	public float Alpha = 0.5f;

	public void FadeOut()
	{
		gameObject.SetActive(true);
		Image image = GetComponent<Image>();
		Color color = image.color;
		color.a = Alpha;
		image.color = color;
	}

	public void FadeIn()
	{
		gameObject.SetActive(false);
	}
}
