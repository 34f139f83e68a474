/*
 * Shifts the object by (deltaX, deltaY) and freezes its physics; the other method subtracts the
 * same offset.
 */
using UnityEngine;

public class GotenksSkillHelper : MonoBehaviour {
	
	public float deltaX;
	public float deltaY;
	
	public void JumpToPosition()
	{
		// For example, from (1, 2) with deltas 3 and -1 it lands at (4, 1), and
		// JumpToStartPosition brings it back to (1, 2) if nothing moved it in between.
		transform.position = new Vector2(transform.position.x + deltaX, transform.position.y + deltaY);
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	
	public void JumpToStartPosition()
	{
		transform.position = new Vector2(transform.position.x - deltaX, transform.position.y - deltaY);
	}
	
}
