using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// Joins the store to the save: a purchase of the full game is recorded in GameData, and a restore
/// shows its progress and result in the RestorePanel.
/// </summary>
public class StoreManager : MonoBehaviour {

	public const string FULL_GAME = "full_game";

	// Stays null until the store gives a price.
	public static string GamePrice;

	private static StoreManager _instance;
	private RestorePanel _restorePanel;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		if (_instance != null) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		StoreEvents.OnMarketPurchase += _onMarketPurchase;
		StoreEvents.OnRestoreTransactionsFinished += _onRestoreTransactionsFinished;
	}

	void OnDestroy()
	{
		if (_instance == this) {
			StoreEvents.OnMarketPurchase -= _onMarketPurchase;
			StoreEvents.OnRestoreTransactionsFinished -= _onRestoreTransactionsFinished;
		}
	}

	/// <summary>
	/// The menu's restore button.
	/// </summary>
	public void RestoreTransactions()
	{
		_restorePanel = FindObjectOfType<RestorePanel>();
		FindObjectOfType<PopupManager>().AddPopup(_restorePanel.PopupName);
		_restorePanel.SetLoading();
		SoomlaStore.RestoreTransactions();
	}

	private void _onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		if (pvi.ItemId == FULL_GAME) {
			DataManager.Instance.GetGameData().GameBought = true;
			DataManager.Instance.SaveData();

			// An open town map hides its buy icons and button at once.
			CityButtonInitiliazer map = FindObjectOfType<CityButtonInitiliazer>();
			if (map != null) {
				map.UpdateInAppVisibility();
			}
		}
	}

	private void _onRestoreTransactionsFinished(bool success)
	{
		if (_restorePanel != null) {
			_restorePanel.RestoreComplete(TextManager.Instance.GetText(success ? "menu_restore_success" : "menu_restore_failed"));
		}
	}
}
