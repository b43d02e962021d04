/*
 * Opens the url field through Application.OpenURL when this object is clicked.
 */
using UnityEngine;

public class ButtonURL : MonoBehaviour 
{
	public string url;


	void OnMouseDown()
	{
		Application.OpenURL(url);
	}

}
