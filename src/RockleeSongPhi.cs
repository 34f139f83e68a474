/*
 * Runs a dash-kick skill. StartKickSkill launches the character with a force signed by facing
 * direction and rearms the hit. While isMoving is true, Update slides the character, clamps it to
 * the arena's x bounds and strikes the first enemy within atkLength. FinishKickSkill adds a
 * closing horizontal push.
 */
using UnityEngine;

public class RockleeSongPhi : MonoBehaviour
{

	public float moveSpeed;
	public bool isMoving = false;
	public float atkLength;
	public float damage;
	private PlayerController characterController;
	private UtilSkillHelper utilSkillHelper;
	private bool hasAttack = false;
	public float startXForce;
	public float startYForce;
	public float endXForce;
	public float kickXForce;
	public float kickYForce;
	void Start ()
	{
		this.characterController = this.GetComponent<PlayerController> ();
		this.utilSkillHelper = this.GetComponent<UtilSkillHelper> ();
	}

	void Update ()
	{
		// A stun clears isMoving, so the kick stays stopped until something sets the flag again.
		if (this.isMoving) {
			if (this.characterController.IsStun ()) {
				this.isMoving = false;
				return;
			}
			
			this.transform.Translate (new Vector2 (moveSpeed * Time.deltaTime, 0));
			if (this.transform.position.x < GameController.Instance.minPointX) {
				this.transform.position = new Vector2 (GameController.Instance.minPointX, this.transform.position.y);
			} else if (this.transform.position.x > GameController.Instance.maxPointX) {
				this.transform.position = new Vector2 (GameController.Instance.maxPointX, this.transform.position.y);
			}
			
			PlayerController firstEnemy = this.utilSkillHelper.CastFirstEnemy (this.atkLength);
			// hasAttack limits each kick to one hit, and only StartKickSkill clears it.
			if (firstEnemy != null && !this.hasAttack) {
				this.hasAttack = true;
				// The struck enemy is turned to face the attacker, so an attacker facing right (1)
				// turns it left.
				if (this.characterController.GetIntDirection () == 1) {
					firstEnemy.ChangeDirection ("left");
				} else {
					
					firstEnemy.ChangeDirection ("right");
				}
				firstEnemy.GetStrongAttack (this.damage, this.kickXForce, this.kickYForce);
				OnePieceSoundManager.Instance.MakeNormalHitSound ();
				SpecialEffectsHelper.Instance.GenRandomSkillEffect (firstEnemy.gameObject);
			}
		}
	}
	
	public void StartKickSkill ()
	{
		// Facing left negates the x force: a startXForce of 300 pushes with (-300, startYForce).
		this.characterController.rig2d.AddForce (new Vector2 (this.characterController.GetIntDirection () == 1 ? startXForce : -startXForce, this.startYForce));
		this.hasAttack = false;
	}
	
	public void FinishKickSkill ()
	{
		this.characterController.rig2d.AddForce (new Vector2 (this.characterController.GetIntDirection () == 1 ? endXForce : -endXForce, 0));
	}
}
