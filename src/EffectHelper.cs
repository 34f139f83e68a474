/*
 * Spawns effect prefabs from the inherited objects and transforms arrays, and spawns coins at a
 * fixed height. The static instance points at whichever copy ran Start last.
 */
using UnityEngine;

public class EffectHelper : SkillHelper {
	public static EffectHelper instance;
	public GameObject coinItem;

	void Start() {
		instance = this;
	}

	public void GenExplosionEffect(int i, bool isSkillOfEnemy) {
		if (isSkillOfEnemy == true) {
			// Enemy effects take the player's x but the height and rotation of transforms[1].
			// Other effects use the height of transforms[0] and the player's rotation.
			Vector2 positionEffect = new Vector2 (PlayerController.instance.transform.position.x, transforms [1].position.y);
			Instantiate (objects [i], positionEffect, transforms [1].rotation);
		} else {
			Vector2 positionEffect = new Vector2 (PlayerController.instance.transform.position.x, transforms [0].position.y);
			Instantiate (objects [i], positionEffect, PlayerController.instance.transform.rotation);
		}
	}

	public void GenCoin(Vector3 position) {
		// Only y is forced: a position of (3.2, 1.5, 0) spawns the coin at (3.2, -0.7, 0).
		Vector3 coinPos = new Vector3 (position.x, -0.7f, position.z);
		Instantiate (coinItem, coinPos, Quaternion.identity);
	}

	public void GenExplosionEffect(int type, Transform transformEffect) {
		Instantiate (objects [type], transformEffect.position, transformEffect.rotation);
	}

}
