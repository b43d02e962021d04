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
		public static MarketPurchase OnMarketPurchase = delegate { };
		public static RestoreTransactionsFinished OnRestoreTransactionsFinished = delegate { };

		/// <summary>For tests only: the store reports a purchase.</summary>
		public static void RaisePurchaseForTest(string itemId)
		{
			OnMarketPurchase(new PurchasableVirtualItem(itemId), itemId, new Dictionary<string, string>());
		}
	}

	public static class SoomlaStore
	{
		public static void BuyMarketItem(string productId, string payload)
		{
			Debug.Log("Store: purchase of " + productId + " not completed (no payment)");
		}

		/// <summary>Nothing was bought, so the restore ends with no purchase.</summary>
		public static void RestoreTransactions()
		{
			Debug.Log("Store: restoring transactions");
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}
}
