/*
 * Controls the in-game HUD: the Spark and Francois switch buttons, the menu button, the inventory,
 * the tutorial text and menu displayers, a banner and the cinemascope animator. These elements are
 * found in Awake, either by child name or by global object name. ActivateCinemascope hides the
 * menu and inventory and disables the switch images. They come back only when the Cinemascope
 * component reports its out animation complete after DesactivateCinemascope.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDManager : MonoBehaviour
{
	// Private
	private Animator _cinemascope;
	private GameObject _francoisBtn;
	private GameObject _sparkBtn;
	private GameObject _menuBtn;
	private GameObject _inventory;

	private BannerManager _banner;
	private TutoTextDisplayer _TutoTextDisplayer;
	private TutoMenuDisplayer _TutoMenuDisplayer;

	private string _currentlyDisplayButtonName;

	public void Awake()
	{
		// Find Menu Elements
		Animator[] list = GetComponentsInChildren<Animator>();

		foreach (Animator a in list)
		{
			// The animator on a child named Cinemascope carries the Cinemascope component whose
			// completion events are subscribed here and removed in OnDestroy.
			if (a.name == "Cinemascope")
			{
				_cinemascope = a;
				Cinemascope scope = _cinemascope.gameObject.GetComponent<Cinemascope>();

				scope.OnCinemascopeInComplete += CinemascopeInComplete;
				scope.OnCinemascopeOutComplete += CinemascopeOutComplete;
			}
		}

		_francoisBtn = GameObject.Find("btn_f1");
		_sparkBtn = GameObject.Find("btn_spark");
		_menuBtn = GameObject.Find("btn_menu");
		_inventory = GameObject.Find("GraphicInventory");

		_banner = GetComponentInChildren<BannerManager>();
		_TutoTextDisplayer = GetComponentInChildren<TutoTextDisplayer>();
		_TutoMenuDisplayer = GetComponentInChildren<TutoMenuDisplayer>();
	}

	public void ShowButton(string btnName)
	{
		// The last requested name is remembered; on the first call only the requested button is
		// switched on and the other one is left as it was.
		if (_currentlyDisplayButtonName != null)
		{
			if (_currentlyDisplayButtonName == btnName)
			{
				Debug.Log("This button is already displayed : " + btnName);
			}
			else
			{
				if (btnName == "Spark")
				{
					_francoisBtn.SetActive(false);
					_sparkBtn.SetActive(true);

				}
				else if (btnName == "Francois")
				{
					_sparkBtn.SetActive(false);
					_francoisBtn.SetActive(true);
				}
				else
				{
					// Any other name hides both switch buttons; for example, Spark followed by
					// Francois leaves only Francois shown.
					_sparkBtn.SetActive(false);
					_francoisBtn.SetActive(false);
				}
			}
		}
		else
		{
			if (btnName == "Spark")
			{
				_sparkBtn.SetActive(true);
			}
			else if (btnName == "Francois")
			{
				_francoisBtn.SetActive(true);
			}
			else
			{
				_sparkBtn.SetActive(false);
				_francoisBtn.SetActive(false);
			}
		}

		_currentlyDisplayButtonName = btnName;

	}

	public void DisplayTutoText(string token)
	{
		_TutoTextDisplayer.displayToken(token);
	}

	public void HideTutoText()
	{
		_TutoTextDisplayer.hide();
	}

	public void DisplayTutoMenu(string token)
	{
		_TutoMenuDisplayer.displayToken(token);
	}

	public void HideTutoMenu()
	{
		_TutoMenuDisplayer.hide();
	}

	public void DisplayBannerText(string token, GameObject target, string callBackName)
	{
		_banner.DisplayText(token, target, callBackName);
	}

	public void ActivateCinemascope()
	{
		_menuBtn.SetActive(false);
		_cinemascope.SetTrigger("AddCinemascope");
		_inventory.gameObject.SetActive(false);

		// Disabling only the Image components hides the switch buttons while their objects stay
		// active, so ShowButton's choice of active button is kept.
		SetEnableButtonSwitch(false);
	}

	public void CinemascopeInComplete()
	{

	}

	public void DesactivateCinemascope()
	{
		_cinemascope.SetTrigger("RemoveCinemascope");
	}

	public void CinemascopeOutComplete()
	{
		_menuBtn.SetActive(true);
		_inventory.gameObject.SetActive(true);

		SetEnableButtonSwitch(true);
	}

	public void OnDestroy()
	{
		Cinemascope scope = _cinemascope.gameObject.GetComponent<Cinemascope>();

		scope.OnCinemascopeInComplete -= CinemascopeInComplete;
		scope.OnCinemascopeOutComplete -= CinemascopeOutComplete;
	}

	public void SetEnableButtonSwitch(bool active)
	{
		_sparkBtn.GetComponent<Image>().enabled = active;
		_francoisBtn.GetComponent<Image>().enabled = active;
	}

	public void BouncesBtnMenu()
	{
		_menuBtn.GetComponent<Animator>().SetTrigger("bounces");
	}
}
