/*
 * CurrentCount is kept in PlayerPrefs under bought_ plus id, not in the item.
 */
using UnityEngine;

[System.Serializable]
public class ShopItem {
	public string id;
	public string name;
	public int buyCount;
	public int maxCount;

	public int CurrentCount {
		get { return PlayerPrefs.GetInt("bought_" + id); }
		set { PlayerPrefs.SetInt("bought_" + id, value); }
	}
}
