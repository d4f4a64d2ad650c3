/*
 * Holds its target; Program counts a mark as in use while target is set.
 */
using UnityEngine;

public class MiniMapMark : MonoBehaviour {
	public Transform target;
}
