/*
 * Shows a city's map icon as its "_out" child while locked and as its "_in" child otherwise,
 * finding both by child-name suffix in Awake.
 */
using UnityEngine;


public class CityMapIcon : MonoBehaviour
{
	private CityButton.ButtonState _state;
	private GameObject _inImage;
	private GameObject _outImage;
	private Vector3 _globalPosition;

	private void Awake()
	{
		string gameObjectName;
		foreach (Transform child in transform)
		{
			gameObjectName = child.gameObject.name;
			if (gameObjectName.Substring(gameObjectName.Length - 4) == "_out")
			{
				_outImage = child.gameObject;
			}
			else if (gameObjectName.Substring(gameObjectName.Length - 3) == "_in")
			{
				_inImage = child.gameObject;
			}
			else
			{
				// A child with neither suffix only marks a position: it is recorded for
				// GetPosition and then hidden, and with several such children the last one wins.
				_globalPosition = child.transform.position;
				child.gameObject.SetActive(false);
			}
		}
	}

	public void SetState(CityButton.ButtonState buttonState)
	{
		_state = buttonState;

		if (_state == CityButton.ButtonState.LOCKED)
		{
			_inImage.SetActive(false);
			_outImage.SetActive(true);
		}
		else
		{
			_inImage.SetActive(true);
			_outImage.SetActive(false);
		}
	}

	public Vector3 GetPosition()
	{
		return this._globalPosition;
	}


}
