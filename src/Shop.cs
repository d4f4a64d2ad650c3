/*
 * Buy asks billing once per item with that id, and on each success raises the item's bought count
 * and fires onBuySuccess.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
	public static event System.Action<ShopItem> onBuySuccess;
	public ShopItem[] items;

	public void Buy(string id) {
		foreach (ShopItem item in items) {
			if (item.id == id && Billing.Purchase(id)) {
				item.CurrentCount++;
				if (onBuySuccess != null)
					onBuySuccess(item);
			}
		}
	}
}
