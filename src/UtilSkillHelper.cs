using UnityEngine;

/// <summary>
/// Ray helpers for a fighter's skill scripts: the first opponent ahead, and where a teleport lands.
/// </summary>
public class UtilSkillHelper : MonoBehaviour {

	public PlayerController CastFirstEnemy(float length) {
		return FirstEnemy(GetComponent<PlayerController>().CastView(length));
	}

	public PlayerController CastFirstEnemy(Transform origin, float length) {
		int direction = GetComponent<PlayerController>().GetIntDirection();
		return FirstEnemy(Physics2D.RaycastAll(origin.position, direction == 1 ? Vector2.right : Vector2.left, length));
	}

	/// <summary>
	/// The opponent's x at this fighter's height, else range ahead clamped to the arena.
	/// </summary>
	public Vector2 CastToGetTeleportPoint(float range) {
		PlayerController enemy = CastFirstEnemy(range);
		if (enemy != null) {
			return new Vector2(enemy.transform.position.x, transform.position.y);
		}
		float x;
		if (GetComponent<PlayerController>().GetIntDirection() == 1) {
			x = Mathf.Min(transform.position.x + range, GameController.Instance.maxPointX);
		} else {
			x = Mathf.Max(transform.position.x - range, GameController.Instance.minPointX);
		}
		return new Vector2(x, transform.position.y);
	}

	PlayerController FirstEnemy(RaycastHit2D[] hits) {
		PlayerController self = GetComponent<PlayerController>();
		foreach (RaycastHit2D hit in hits) {
			PlayerController target = hit.collider.gameObject.GetComponent<PlayerController>();
			if (target != null && target.currentTypeObject != self.currentTypeObject) {
				return target;
			}
		}
		return null;
	}
}
