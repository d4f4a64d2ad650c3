/*
 * Adds counts onto PlayerPrefs integers, one per achievement id and one for gold; a missing key
 * starts at 0.
 */
using UnityEngine;

public static class AchievementsManager {
	public static void AddProgress(string id, int count) {
		PlayerPrefs.SetInt("achievement_" + id, PlayerPrefs.GetInt("achievement_" + id) + count);
	}

	public static void AddGold(int count) {
		PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") + count);
	}
}
