// Stand-in for the Soomla store plug-in (not its code). It answers unpaid: a purchase request is
// logged and no purchase is raised; only a test may raise one, with RaisePurchaseForTest.
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class PurchasableVirtualItem
	{
		public string ItemId;
		public PurchasableVirtualItem(string itemId) { ItemId = itemId; }
	}

	public static class StoreEvents
	{
		public delegate void MarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra);
		public delegate void RestoreTransactionsFinished(bool success);
		public static MarketPurchase OnMarketPurchase;
		public static RestoreTransactionsFinished OnRestoreTransactionsFinished;

		/// <summary>For tests only: the store reports a purchase.</summary>
		public static void RaisePurchaseForTest(string itemId)
		{
			OnMarketPurchase?.Invoke(new PurchasableVirtualItem(itemId), itemId, new Dictionary<string, string>());
		}
	}

	public static class SoomlaStore
	{
		public static void BuyMarketItem(string productId, string payload)
		{
			Debug.Log("Store: purchase of " + productId + " not completed (no payment)");
		}

		/// <summary>Nothing was bought, so the restore ends a second later with no purchase.</summary>
		public static void RestoreTransactions()
		{
			Debug.Log("Store: restoring transactions");
			new GameObject("StoreAnswer").AddComponent<StoreAnswer>();
		}
	}

	// The store's answer arrives later, as from the network.
	class StoreAnswer : MonoBehaviour
	{
		float start = -1;

		void Update()
		{
			if (start < 0) start = Time.realtimeSinceStartup;
			if (Time.realtimeSinceStartup - start < 1f) return;
			Destroy(gameObject);
			StoreEvents.OnRestoreTransactionsFinished?.Invoke(true);
		}
	}
}
