/*
 * Keeps the most recently woken instance in the static field inst.
 */
using UnityEngine;

public class CharParameters : MonoBehaviour {
	public static CharParameters inst;

	void Awake() {
		inst = this;
	}
}
