// Stand-in for the Prime31 Google Play billing plug-in: there is no Play store here. It answers
// unpaid: a purchase fails, and an inventory lists no purchases and one GoogleSkuInfo per asked id,
// with no price, since there is no catalogue. Only a test's own call (MarkPaid) makes a product
// paid; then its purchase succeeds and later inventories list it as owned. Events are raised at once.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string price = string.Empty;
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;

		internal static void PurchaseSucceeded(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
		internal static void PurchaseFailed(string error, int code) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, code); }
		internal static void InventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }

		internal static void Clear()
		{
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
		}
	}

	public static class GoogleIAB
	{
		static readonly HashSet<string> paid = new HashSet<string>();

		public static void init(string publicKey)
		{
			Debug.Log("GoogleIAB.init");
		}

		public static void queryInventory(string[] skus)
		{
			GoogleIABManager.InventorySucceeded(
				skus.Where(paid.Contains).Select(s => new GooglePurchase { productId = s }).ToList(),
				skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
		}

		public static void purchaseProduct(string sku)
		{
			if (paid.Contains(sku))
				GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
			else
				GoogleIABManager.PurchaseFailed("unpaid: no payment was made for " + sku, 1);
		}

		/// <summary>Test hook: marks a product as paid.</summary>
		public static void MarkPaid(string sku)
		{
			paid.Add(sku);
		}

		/// <summary>Test hook: forgets the paid products and the event handlers.</summary>
		public static void Reset()
		{
			paid.Clear();
			GoogleIABManager.Clear();
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true }));
		}
	}
}
