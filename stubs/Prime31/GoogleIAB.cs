// Stand-in for the billing plugin: billing is supported, nothing is paid unless a test's own call marks it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;

		public override string ToString() { return "purchase: " + productId; }
	}

	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString() { return "sku: " + productId; }
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) { billingSupportedEvent(); } }
		internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) { purchaseSucceededEvent(p); } }
		internal static void PurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) { purchaseFailedEvent(error, response); } }
		internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) { queryInventorySucceededEvent(p, s); } }
	}

	public static class GoogleIAB
	{
		// The SKUs this account has paid for: only a test's own call adds one.
		static readonly List<string> paid = new List<string>();

		public static void testOnlyMarkPaid(string sku) { paid.Add(sku); }

		/// <summary>
		/// The key is ignored, and billing is always reported as supported.
		/// </summary>
		public static void init(string publicKey)
		{
			Debug.Log("Billing: init");
			StubDispatcher.Post(GoogleIABManager.BillingSupported);
		}

		public static void queryInventory(string[] skus)
		{
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus) {
				infos.Add(new GoogleSkuInfo { productId = sku });
				if (paid.Contains(sku)) { purchases.Add(new GooglePurchase { productId = sku }); }
			}
			StubDispatcher.Post(() => GoogleIABManager.QueryInventorySucceeded(purchases, infos));
		}

		/// <summary>
		/// No purchase flow opens: a SKU succeeds only if testOnlyMarkPaid named it and otherwise
		/// fails with response 1, whereas the plugin lets the user buy it.
		/// </summary>
		public static void purchaseProduct(string sku)
		{
			Debug.Log("Billing: purchase " + sku);
			if (paid.Contains(sku)) {
				StubDispatcher.Post(() => GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku }));
			}
			else {
				StubDispatcher.Post(() => GoogleIABManager.PurchaseFailed("unpaid: " + sku, 1));
			}
		}
	}
}
