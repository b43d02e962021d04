/*
 * Shows the full-game purchase popup, with the store price when one is known, and puts a parental
 * gate in front of the purchase. OnBuyClick opens the gate popup and subscribes to its cancel and
 * validate events. Validation starts the Soomla market purchase of "full_game" and then listens
 * for purchase or restore results, which close this popup. The handlers unsubscribe themselves, so
 * opening the popup again does not stack subscriptions.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

public class InAppPopup : Popup {

    public ParentalGateController ParentalGateController;
    public PopupManager PopupManager;
	
	private GameObject _priceObject;
	private Text _priceText;

	protected override void Awake()
	{
		base.Awake();
		// The container is looked up by name across the whole scene, so it must exist by the time
		// this popup awakes.
		_priceObject = GameObject.Find ("PriceContainer");
		_priceText = _priceObject.GetComponentInChildren<Text> ();
	}

    public void OnBuyClick()
    {
        PopupManager.AddPopup("ParentalGatePopup");
        ParentalGateController.OnCancel += _onParentalGateBuyCanceled;
        ParentalGateController.OnValidate += _onParentalGateBuyValidated;
	}

    private void _onParentalGateBuyValidated()
    {
		try {
			Debug.Log ("BuyItem...");
			SoomlaStore.BuyMarketItem ("full_game", "full_game");
			// If BuyMarketItem throws, these subscriptions are skipped and the catch only logs the
			// message.
			StoreEvents.OnMarketPurchase += _inAppDone;
			StoreEvents.OnRestoreTransactionsFinished += _restoreComplete;
		} catch ( Exception e ) {
			Debug.Log ("Exception buying : " + e.Message);
		}

        // The gate handlers are removed whether or not the purchase started.
        ParentalGateController.OnCancel -= _onParentalGateBuyCanceled;
        ParentalGateController.OnValidate -= _onParentalGateBuyValidated;
		
	}

	void _inAppDone(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		HidePopup ();
		StoreEvents.OnMarketPurchase -= _inAppDone;
		StoreEvents.OnRestoreTransactionsFinished -= _restoreComplete;
	}

	/// <summary>
	/// A failed restore only drops the subscriptions and leaves the popup open.
	/// </summary>
	void _restoreComplete( bool success ) {
		StoreEvents.OnMarketPurchase -= _inAppDone;
		StoreEvents.OnRestoreTransactionsFinished -= _restoreComplete;
		if ( success ) {
			HidePopup ();
		}
	}

	protected override void PopupInitialization()
	{
		base.PopupInitialization();

		// Clears purchase handlers left over from an earlier showing before the price is
		// refreshed.
		StoreEvents.OnMarketPurchase -= _inAppDone;
		StoreEvents.OnRestoreTransactionsFinished -= _restoreComplete;

		// A null GamePrice hides the price container rather than showing empty text.
		if (StoreManager.GamePrice != null) {
			_priceObject.SetActive (true);
			_priceText.text = StoreManager.GamePrice;
		} else {
			_priceObject.SetActive(false);
		}
	}
	
	void _onParentalGateBuyCanceled() {
		ParentalGateController.OnCancel -= _onParentalGateBuyCanceled;
		ParentalGateController.OnValidate -= _onParentalGateBuyValidated;
	}

	void OnDestroy() {
		ParentalGateController.OnCancel -= _onParentalGateBuyCanceled;
		ParentalGateController.OnValidate -= _onParentalGateBuyValidated;
	}
}
