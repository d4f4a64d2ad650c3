// Stand-in for the store's billing: every purchase answers unpaid; only a test's own call sets it paid.
using UnityEngine;

public static class Billing {
	public static bool paid;

	public static bool Purchase(string productId) {
		Debug.Log("[billing] " + productId + (paid ? " paid" : " unpaid"));
		return paid;
	}
}
