/*
 * Exposes its settings through static getters that read the last instance woken, so one must have
 * run Awake before any getter is called.
 */
using UnityEngine;

public class CrossPromo : MonoBehaviour {
	static CrossPromo inst;
	public bool useCrossPromo = true;
	public string appId;
	public string platform;

	void Awake() {
		inst = this;
	}

	public static bool GetUseCrossPromoStatic() { return inst.useCrossPromo; }
	public static string GetAppIdStatic() { return inst.appId; }
	public static string GetCurrentPlatform() { return inst.platform; }
}
