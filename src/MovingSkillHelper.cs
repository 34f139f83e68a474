/*
 * Runs a slow-motion rush attack. StartMoveSkill sets the global Time.timeScale to timeScaleSlow
 * and puts the animator on unscaled time, so the character still animates at full speed.
 * ChangeToRun then sets isMoving, and Update moves the character until a time limit or the screen
 * edge ends the run, or until a ray finds an opponent. CastSkillAttack hits the first opponent in
 * view and restores normal time.
 */
using UnityEngine;

public class MovingSkillHelper : MonoBehaviour
{
	public string movingState;

	public string finishState;

	public bool isMoving;

	public float attackDamage;

	public float attackLength;

	public float moveSpeed;

	public float maxMoveSpeed;

	public float slowMoveSpeed;

	public PlayerController playerController;

	private RaycastHit2D[] hits;

	public float currentTimeRunning;

	public float maxTimeRunning;

	public float timeScaleSlow;

	private void Update()
	{
		playerController.DrawRayView(attackLength);
		if (!isMoving)
		{
			return;
		}
		// Dividing by timeScaleSlow, which must be nonzero, undoes the slow motion. At
		// timeScaleSlow 0.2 and 60 real frames per second, deltaTime is about 1/300, and 1/300 /
		// 0.2 gives 1/60. Speed and the run timer therefore follow real seconds.
		transform.Translate(new Vector2(moveSpeed * Time.deltaTime / timeScaleSlow, 0f));
		currentTimeRunning += Time.deltaTime / timeScaleSlow;
		if (currentTimeRunning >= maxTimeRunning || playerController.HasTouchEdgeScreen())
		{
			playerController.animator.Play(finishState);
			isMoving = false;
			return;
		}
		// Hits with the same type, such as the character's own collider, are skipped. The first
		// opponent found plays finishState and slows the run. isMoving stays set, so movement
		// continues at slowMoveSpeed.
		hits = Physics2D.RaycastAll(playerController.box2D.bounds.center, (playerController.GetIntDirection() != 1) ? Vector2.left : Vector2.right, attackLength);
		foreach (RaycastHit2D hit in hits)
		{
			PlayerController target = hit.collider.gameObject.GetComponent<PlayerController>();
			if (target == null)
			{
				continue;
			}
			if (target.currentTypeObject != playerController.currentTypeObject)
			{
				playerController.animator.Play(finishState);
				playerController.ChangeToNormalLayer();
				moveSpeed = slowMoveSpeed;
				break;
			}
		}
	}

	public void StartMoveSkill()
	{
		currentTimeRunning = 0f;
		Time.timeScale = timeScaleSlow;
		moveSpeed = maxMoveSpeed;
		playerController.animator.updateMode = AnimatorUpdateMode.UnscaledTime;
	}

	public void CastSkillAttack(int type)
	{
		// Only the first opposing target is hit, turned to face the attacker. Type 1 gives a
		// strong hit and any other value a light one.
		hits = playerController.CastView(attackLength);
		foreach (RaycastHit2D hit in hits)
		{
			PlayerController target = hit.collider.gameObject.GetComponent<PlayerController>();
			if (target == null)
			{
				continue;
			}
			if (target.currentTypeObject != playerController.currentTypeObject)
			{
				SpecialEffectsHelper.Instance.GenRandomSkillEffect(target.gameObject);
				if (playerController.GetIntDirection() == 1)
				{
					target.ChangeDirection("left");
				}
				else
				{
					target.ChangeDirection("right");
				}
				if (type == 1)
				{
					target.GetStrongAttack(attackDamage);
				}
				else
				{
					target.GetLightAttack(attackDamage);
				}
				break;
			}
		}
		// Time is restored even when nothing was hit.
		Time.timeScale = 1f;
		playerController.animator.updateMode = AnimatorUpdateMode.Normal;
	}

	public void StopMoveSkill()
	{
		isMoving = false;
	}

	public void ChangeToRun()
	{
		isMoving = true;
		playerController.animator.Play(movingState);
	}

	public void SetSockable()
	{
		playerController.unShockable = false;
	}

	public void SetUnshockable()
	{
		playerController.unShockable = true;
	}
}
