/*
 * Runs a teleport-kick combo for the owning PlayerController. FirstKick picks a landing point,
 * moves there and plays the kick animation. CastFirstKick raycasts in the facing direction, and on
 * a hit it damages the enemy and starts FinishThread. FinishThread freezes both bodies with the
 * player placed above the enemy for the finish animation. CastLionKick then applies the finishing
 * damage or launch, and TeleportBackThread unfreezes the player afterwards. The enemy field
 * carries the target from one step to the next.
 */
using UnityEngine;
using System.Collections;

public class SasukeLionCombo : MonoBehaviour {

	public PlayerController playerController;
	public Vector2 teleportTargetPoin; 
	public float maxTeleportPoint;
	public Transform rayCastOrigional;
	public float kickLength;
	public float firstKickForce;
	public float finishXForce;
	public float finishYForce;
	public PlayerController enemy;
	public float kickDamage;
	public float delayToFinish;
	public float deltaY;

	void Update ()
	{
		Debug.DrawRay(rayCastOrigional.position, (playerController.GetIntDirection() == 1 ? Vector2.right : Vector2.left) * kickLength, Color.red);
	}

	/// <summary>
	/// Clears enemy, then takes the first hit from CastView whose currentTypeObject differs from
	/// the player's. It lands at that target's x at the player's own height.
	/// </summary>
	void CastToGetTeleportPoint()
	{
		enemy = null;
		RaycastHit2D[] results = playerController.CastView(maxTeleportPoint);
		foreach(RaycastHit2D result in results)
		{
			PlayerController target = result.collider.gameObject.GetComponent<PlayerController>();
			if(target == null)
			{
				continue;
			}
			if(target.currentTypeObject != playerController.currentTypeObject)
			{
				teleportTargetPoin = new Vector2(target.transform.position.x, playerController.transform.position.y);
				return;
			}
		}
		// With no opposing target in view, the point is maxTeleportPoint ahead in the facing
		// direction, clamped to the GameController bounds. For example, x = 3, maxTeleportPoint =
		// 5 and maxPointX = 6 give 6.
		float tartgetPoinX;
		if(playerController.GetIntDirection() == 1)
		{
			tartgetPoinX = transform.position.x + maxTeleportPoint > GameController.Instance.maxPointX ? GameController.Instance.maxPointX : transform.position.x + maxTeleportPoint;
		}
		else
		{
			tartgetPoinX = transform.position.x - maxTeleportPoint < GameController.Instance.minPointX ? GameController.Instance.minPointX : transform.position.x - maxTeleportPoint;
		}
		teleportTargetPoin = new Vector2(tartgetPoinX, transform.position.y);
	}

	/// <summary>
	/// Nothing happens while stunned. Otherwise the player is moved and set unShockable before the
	/// kick animation starts.
	/// </summary>
	public void FirstKick()
	{
		if(playerController.IsStun())
		{
			return;
		}
		CastToGetTeleportPoint();
		if(playerController.IsStun())
		{
			return;
		}
		transform.position = teleportTargetPoin;
		playerController.unShockable = true;
		playerController.animator.Play("Skill2Kick");
	}

	public void CastFirstKick()
	{
		// enemy is not cleared here, so this relies on the reset done in CastToGetTeleportPoint
		// during FirstKick.
		RaycastHit2D[] results = Physics2D.RaycastAll(rayCastOrigional.position, playerController.GetIntDirection() == 1 ? Vector2.right : Vector2.left, kickLength);
		foreach(RaycastHit2D result in results)
		{
			PlayerController target = result.collider.gameObject.GetComponent<PlayerController>();
			if(target == null)
			{
				continue;
			}
			if(target.currentTypeObject != playerController.currentTypeObject)
			{
				enemy = target;
				break;
			}
		}
		// The finish sequence runs only on an opposing target that is not unShockable. A miss
		// plays the throw sound and returns the player to idle instead.
		if(enemy != null && !enemy.unShockable)
		{
			OnePieceSoundManager.Instance.MakeNormalHitSound();
			enemy.GetSpecialHit(kickDamage, 0f, firstKickForce);
			StartCoroutine(FinishThread());
		}
		else
		{
			OnePieceSoundManager.Instance.MakeThrowSound();
			playerController.StartCoroutine("ReturnIdleAfterUseSkill");
		}
	}

	public void CastStrongSKillAtk(int isStrong)
	{
		// As in CastToGetTeleportPoint, a target from an earlier use is not hit again.
		enemy = null;
		RaycastHit2D[] results = Physics2D.RaycastAll(rayCastOrigional.position, playerController.GetIntDirection() == 1 ? Vector2.right : Vector2.left, kickLength);
		foreach(RaycastHit2D result in results)
		{
			PlayerController target = result.collider.gameObject.GetComponent<PlayerController>();
			if(target == null)
			{
				continue;
			}
			if(target.currentTypeObject != playerController.currentTypeObject)
			{
				enemy = target;
				break;
			}
		}
		if(enemy != null && !enemy.unShockable)
		{
            OnePieceSoundManager.Instance.MakeSwordSound();
            SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
			// 1 selects a strong attack, and any other value selects a light one.
			if(isStrong == 1)
			{
				enemy.GetStrongAttack(kickDamage);
			}
			else
			{
				enemy.GetLightAttack(kickDamage);
			}
		}
	}

	/// <summary>
	/// The finish is skipped if the player's health has dropped to 0 or below during the delay.
	/// </summary>
	public IEnumerator FinishThread()
	{
		yield return new WaitForSeconds(delayToFinish);
        if (playerController.health > 0)
        {
            playerController.isJumping = true;
            // Both bodies are made Static, so the player hangs deltaY above the enemy without
            // falling.
            enemy.rig2d.bodyType = RigidbodyType2D.Static;
            transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + deltaY);
            playerController.animator.Play("Skill2Finish");
            playerController.rig2d.bodyType = RigidbodyType2D.Static;
        }
	}

	public void CastLionKick(int type)
	{
         SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
        OnePieceSoundManager.Instance.MakeNormalHitSound();
		// Type 0 lowers health directly without calling any hit method. Type 1 launches the enemy
		// and ends the combo.
		if (type == 0)
		{
			enemy.health -= kickDamage;
		}
		else if(type == 1)
		{ // do finish
			enemy.rig2d.bodyType = RigidbodyType2D.Static;
			enemy.rig2d.bodyType = RigidbodyType2D.Dynamic;
			// The horizontal force is mirrored by facing direction, while the vertical force is
			// always finishYForce upward.
			enemy.rig2d.AddForce(new Vector2(playerController.GetIntDirection() == 1 ? finishXForce : -finishXForce, finishYForce));
			// A negative health is raised to 1 before GetStrongAttack.
			if(enemy.health < 0)
			{
				enemy.health = 1;
			}
			enemy.GetStrongAttack(kickDamage);

			StartCoroutine(TeleportBackThread());
		}
	}

	/// <summary>
	/// After half of delayToFinish, the player's body becomes Dynamic again and stops hanging in
	/// place.
	/// </summary>
	public IEnumerator TeleportBackThread()
	{
		yield return new WaitForSeconds(delayToFinish / 2);
		playerController.rig2d.bodyType = RigidbodyType2D.Dynamic;
	}
}
