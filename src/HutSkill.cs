using UnityEngine;

/// <summary>
/// While active, shoves every enemy hit by a rightward ray further right each frame.
/// </summary>
public class HutSkill : MonoBehaviour {
	public float rayLength;
	public bool isActive;
	RaycastHit2D[] hits;
	public float hutSpeed;

	void Update() {
		if (isActive == true) {
			Debug.DrawRay (transform.position, Vector2.right * rayLength, Color.red);

			hits = Physics2D.RaycastAll (transform.position, Vector2.right, rayLength);
			if (hits.Length > 0) {
				foreach (RaycastHit2D hit in hits) {
					// Colliders without a PlayerController, such as skill objects, are passed over.
					if (hit.collider.GetComponent<PlayerController> () != null && hit.collider.GetComponent<PlayerController> ().currentTypeObject == PlayerController.type_object.ENEMY) {
						// A fighter in the middle of a skill keeps its clip, so the skill's end
						// events still run.
						if (!hit.collider.GetComponent<PlayerController> ().IsUsingSkill ())
							hit.collider.GetComponent<Animator> ().Play ("Damaged");
						// Scaled by deltaTime, so hutSpeed is units per second. World space, so the
						// enemy goes right whichever way it faces.
						hit.collider.transform.Translate (new Vector2 (hutSpeed * Time.deltaTime, 0), Space.World);
					}
				}
			}
		}
	}
}
