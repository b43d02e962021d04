/*
 * Drives one city's map button through locked, unlocked and last-played states and mirrors each
 * state on its linked map icon. It raises events when a city is selected or fails to launch. A
 * static field tracks the single last-played button across all instances, so promoting one button
 * demotes the previous one. A click on an unlocked city selects it, and a click on the last-played
 * city asks the scene loader to open it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityButton : MonoBehaviour
{
	public enum ButtonState
	{
		LOCKED,
		UNLOCKED,
		LAST_PLAYED
	}

	public delegate void CityClicked(CityMapIcon cityIcon);
	public event CityClicked OnClicked;
	public event CityClicked OnBlockedCity;

	/// <summary>
	/// On the linked icon only LOCKED looks different; here UNLOCKED and LAST_PLAYED differ only by
	/// the background image.
	/// </summary>
	public ButtonState _state = ButtonState.LOCKED;
	public CityMapIcon LinkedIcon;
	public string CityName;

	private Text _text;
	private Image _bgImage;
	private GameObject _buyIcon;

	public AudioClip FirstClick;
	public AudioClip SecondClick;
	private AudioSource _audioSource;

	private Color BLACK_BUTTON = new Color(0.196f, 0.196f, 0.196f);
	private Color GREY_BUTTON = new Color(0.392f, 0.392f, 0.392f);

	/// <summary>
	/// Shared by every CityButton; holds the one button currently in LAST_PLAYED.
	/// </summary>
	private static CityButton selectedCityButton;

	void Awake()
	{
		_audioSource = GetComponent<AudioSource>();

		Text[] txt = this.gameObject.GetComponentsInChildren<Text>();

		foreach (Text t in txt)
		{
			if (t.gameObject.name == "Text")
			{
				_text = t;
			}
		}
		_bgImage = this.gameObject.GetComponent<Image>();

		foreach (Transform child in transform)
		{
			if (child.gameObject.name == "BuyIcon")
			{
				this._buyIcon = child.gameObject;
				break;
			}
		}
	}

	public void SetState(ButtonState buttonState)
	{
		_state = buttonState;
		LinkedIcon.SetState(_state);

		switch (buttonState)
		{
			case ButtonState.UNLOCKED:
				_text.color = BLACK_BUTTON;
				_bgImage.enabled = false;
				break;

			case ButtonState.LAST_PLAYED:
				_text.color = BLACK_BUTTON;
				_bgImage.enabled = true;

				if (selectedCityButton != null && selectedCityButton != this)
				{
					selectedCityButton.SetState(ButtonState.UNLOCKED);
				}
				selectedCityButton = this;

				break;

			case ButtonState.LOCKED:
				_text.color = GREY_BUTTON;
				_bgImage.enabled = false;
				break;
		}
	}

	public void RemoveBuyIcon()
	{
		_buyIcon.SetActive(false);
	}

	public void OnClick()
	{
		if (_state == ButtonState.LOCKED)
			return;

		if (_state == ButtonState.LAST_PLAYED)
		{
			this.OnCityStarted();
		}
		else if (_state == ButtonState.UNLOCKED)
		{
			this.OnCitySelected();

			_text.color = BLACK_BUTTON;
			_bgImage.enabled = true;

			if (selectedCityButton != null)
			{
				selectedCityButton.SetState(ButtonState.UNLOCKED);
			}
			selectedCityButton = this;
			// The state is set directly here without LinkedIcon.SetState, which is enough because
			// the icon shows the same image for UNLOCKED and LAST_PLAYED.
			this._state = ButtonState.LAST_PLAYED;
		}
	}

	public void OnCitySelected()
	{
		if (OnClicked != null)
		{
			_audioSource.clip = FirstClick;
			_audioSource.Play();

			OnClicked(LinkedIcon);
		}
	}

	public static void ResetSelectedCity()
	{
		selectedCityButton = null;
	}

	public void OnCityStarted()
	{
		bool loaded =  SceneLoaderHandler.Instance.LoadCity(CityName);

		if (!loaded)
		{
			// A failed load plays the second click sound and signals with a null icon, and only
			// does so when a handler is attached.
			if(OnBlockedCity != null)
			{
				_audioSource.clip = SecondClick;
				_audioSource.Play();

				OnBlockedCity(null);
			}
		}
	}
}
