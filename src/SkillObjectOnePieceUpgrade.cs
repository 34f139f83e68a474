/*
 * Projectile that moves each second by moveSpeedX and moveSpeedY in local space and, once below
 * explosionY, plays Explosion and stops.
 */
using UnityEngine;

public class SkillObjectOnePieceUpgrade : SkillObjectOnePiece {
	
	public float explosionY;
	
	// Update is called once per frame
	void Update () {
		Debug.DrawRay (rayOrighinal.position, (IsFaceRight () ? Vector2.right : Vector2.left) * rayLength,Color.red);

		transform.Translate (new Vector2 (moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime));

		if (transform.position.y < explosionY) {
			// The height check stays true after the stop, so Play is called again every frame from
			// then on.
			GetComponent<Animator>().Play("Explosion");
			moveSpeedX = 0f;
			moveSpeedY = 0f;
		} 
	}

}
