/*
 * Shows a banner at Start and interstitials on request unless that ad type is off; off means now
 * is before an expiry kept in PlayerPrefs as minutes since the Unix epoch. Once an interstitial
 * closes, or is skipped while off, the app quits if exitAds is set.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {
	public enum AdType { Banner, Interstitial }
	public enum PeriodType { Week }

	public static AdsManager Instance;
	public bool exitAds;

	void Awake() {
		Instance = this;
	}

	void Start() {
		if (!IsDisabled(AdType.Banner))
			Advertisement.Show("banner");
	}

	public bool IsDisabled(AdType type) {
		return DateTime.UtcNow < DateTime.UnixEpoch.AddMinutes(PlayerPrefs.GetInt("AdsOffUntil" + type));
	}

	public void DisableAds(AdType type, PeriodType period, TimeSpan time) {
		PlayerPrefs.SetInt("AdsOffUntil" + type, (int)(DateTime.UtcNow.AddDays(7) - DateTime.UnixEpoch).TotalMinutes);
	}

	public void ShowInterstitial() {
		if (IsDisabled(AdType.Interstitial))
			OnAdClosed();
		else
			Advertisement.Show("interstitial", OnAdClosed);
	}

	void OnAdClosed() {
		if (exitAds)
			Application.Quit();
	}
}
