// Stand-in for the Unity Ads service: prints the ad it shows, which closes at once.
namespace UnityEngine.Advertisements;

public static class Advertisement {
	public static void Show(string placementId, System.Action onClosed = null) {
		Debug.Log("[ad] " + placementId);
		onClosed?.Invoke();
	}
}
