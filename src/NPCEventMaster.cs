/*
 * Keeps the last woken instance and a delegate taking a CharLife.
 */
using UnityEngine;

public class NPCEventMaster : MonoBehaviour {
	public static NPCEventMaster Instance;
	public System.Action<CharLife> OnNPCSpawned;

	void Awake() {
		Instance = this;
	}
}
