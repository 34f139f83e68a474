/*
 * Teleport and Teleports(i) jump to the given transforms; TeleportBack restores the x and y
 * recorded in Start.
 */
using UnityEngine;

public class TeleportHelper : MonoBehaviour {
	public Transform teleportPoint;
	public Transform[] points;
	public float orX, orY;

	void Start() {
		orX = transform.position.x;
		orY = transform.position.y;
	}
	public void Teleport() {
		transform.position = teleportPoint.position;
	}

	public void Teleports(int i) {
		transform.position = points [i].position;
	}

	public void TeleportBack() {
		// The Vector2 converts with z set to 0, so any starting z is lost.
		transform.position = new Vector2 (orX, orY);
	}
}
