/*
 * Moves up toward a point two units above its start at moveSpeed, and destroys itself after half a
 * second.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour {
	public float moveSpeed;
	Vector3 targetPoin;

	void Start() {
		Destroy (gameObject, 0.5f);
		targetPoin = new Vector3 (transform.position.x, transform.position.y + 2, transform.position.z);
	}

	void Update() {
		transform.position = Vector3.MoveTowards (transform.position, targetPoin, Time.deltaTime * moveSpeed);
	}
}
