/*
 * Spawns the bugs prefab on the first enemy within maxRange, or maxRange ahead in the facing
 * direction when none is found. The x position is clamped into the arena's bounds and the prefab
 * is placed at the caster's height plus deltaY.
 */
using UnityEngine;

public class ShinoSkillHelper : MonoBehaviour {
	public GameObject bugs;
	public float maxRange;
	private UtilSkillHelper utilSkillHelper;
	public float deltaY;
	PlayerController playerController;
	void Start () {
		this.utilSkillHelper = GetComponent<UtilSkillHelper>();
		this.playerController = GetComponent<PlayerController>();
	}
	
	public void GenBug() {
		PlayerController enemy = utilSkillHelper.CastFirstEnemy(this.maxRange);
		float xPosition;
		if (enemy != null) {
			xPosition = enemy.gameObject.transform.position.x;
		} else {
			xPosition = this.playerController.GetIntDirection() == 1 ? this.transform.position.x + maxRange : this.transform.position.x - maxRange;
		}
		
		// For example, facing right at x 4 with maxRange 5 and maxPointX 7, the spawn point
		// becomes 7 rather than 9.
		if (xPosition > GameController.Instance.maxPointX) {
			xPosition = GameController.Instance.maxPointX;
		} else if (xPosition < GameController.Instance.minPointX) {
			xPosition = GameController.Instance.minPointX;
		}
		
		GameObject bug = Instantiate (bugs, new Vector2 (xPosition, transform.position.y + deltaY), transform.rotation);
		SkillObjectOnePiece skillOP = bug.GetComponent<SkillObjectOnePiece> ();
		// The spawned skill carries the caster's currentTypeObject, tagging which side it belongs
		// to.
		skillOP.skillType = gameObject.GetComponent<PlayerController> ().currentTypeObject;
	}
}
