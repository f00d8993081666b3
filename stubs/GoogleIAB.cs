// Stand-in of the billing plugin: answers on the next frame, unpaid unless a test marked a product bought.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB {
	static readonly HashSet<string> bought = new HashSet<string>();
	// Marks bought every product whose id ends with the given text; only tests call it.
	public static void markBoughtForTest (string productIdEnd) { bought.Add(productIdEnd); }
	static bool Bought (string id) { foreach (string b in bought) if (id.EndsWith(b)) return true; return false; }
	public static void clearForTest () { bought.Clear(); }

	public static void init (string publicKey) { Debug.Log("[billing] init"); }
	public static void queryInventory (string[] skus) {
		List<GooglePurchase> p = new List<GooglePurchase>(); List<GoogleSkuInfo> s = new List<GoogleSkuInfo>();
		foreach (string id in skus) {
			s.Add(new GoogleSkuInfo { productId = id });
			if (Bought(id)) p.Add(new GooglePurchase { productId = id });
		}
		Debug.Log("[billing] query inventory: " + skus.Length + " skus, " + p.Count + " bought");
		// Here the inventory query always succeeds, so queryInventoryFailedEvent is never raised.
		Engine.Later(() => GoogleIABManager.inventory(p, s));
	}
	public static void purchaseProduct (string sku, string developerPayload) {
		// A purchase succeeds only when a test marked it bought. No store screen appears and
		// nothing is charged, unlike the real plugin.
		bool ok = Bought(sku);
		Debug.Log("[billing] purchase " + sku + ": " + (ok ? "bought" : "failed (unpaid)"));
		Engine.Later(() => GoogleIABManager.purchased(sku, ok));
	}
}

public static class GoogleIABManager {
	public static event System.Action<GooglePurchase> purchaseSucceededEvent;
	public static event System.Action<string> purchaseFailedEvent;
	public static event System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event System.Action<string> queryInventoryFailedEvent;

	internal static void inventory (List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
	internal static void purchased (string sku, bool ok) {
		if (ok) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = sku }); }
		else if (purchaseFailedEvent != null) purchaseFailedEvent("purchase of " + sku + " failed: unpaid");
	}
}

public class GooglePurchase { public string productId; public override string ToString () { return "purchase " + productId; } }
public class GoogleSkuInfo { public string productId; public override string ToString () { return "sku " + productId; } }

namespace Prime31 {
	public static class Utils {
		public static void logObject (object o) {
			System.Collections.IEnumerable l = o as System.Collections.IEnumerable;
			if (l == null || o is string) { Debug.Log(o); return; }
			foreach (object i in l) Debug.Log(i);
		}
	}
}
