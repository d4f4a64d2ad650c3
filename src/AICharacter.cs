/*
 * Moves its object each frame toward a point by at most speed times deltaTime; while an attack
 * target exists, the point tracks that target.
 */
using UnityEngine;

public class AICharacter : MonoBehaviour {
	public float speed = 3f;
	Vector3 point;
	Transform target;

	public void Follow(Vector3 point) {
		this.point = point;
	}

	public void Attack(Transform target) {
		this.target = target;
	}

	void Update() {
		if (target)
			point = target.position;
		transform.position = Vector3.MoveTowards(transform.position, point, speed * Time.deltaTime);
	}
}
