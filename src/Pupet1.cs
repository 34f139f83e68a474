/*
 * Moves a puppet out from its start and back again. Start sets moveSpeedX to moveAttackSpeed.
 * While isMoving, Update translates the puppet and adds the x travelled to currentMoveLength.
 * Going out (positive speed), it switches to finish after maxMoveLength, or to attack when its ray
 * finds an opponent. ChangeToFinish sets moveFinishSpeed and resumes movement. With a negative
 * moveFinishSpeed the puppet returns, signals its owner once and calls Remove at its start.
 */
using UnityEngine;

public class Pupet1 : SkillObjectOnePiece
{
	public float moveAttackSpeed;

	public float moveFinishSpeed;

	public float maxMoveLength;

	public float currentMoveLength;

	public string attackName;

	public string finishName;

	public bool isMoving;

	private Animator animator;

	public float deltaXToFinishPlayer;

	private bool hasFinishPlayer;

	private void Start()
	{
		animator = GetComponent<Animator>();
		moveSpeedX = moveAttackSpeed;
	}

	private void Update()
	{
		Debug.DrawRay(rayOrighinal.position, (IsFaceRight() ? Vector2.right : Vector2.left) * rayLength, Color.green);
		if (isMoving)
		{
			transform.Translate(new Vector2(moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime));
			currentMoveLength += moveSpeedX * Time.deltaTime;
			// The positive-speed guards keep these checks to the outward leg. ChangeToAttack
			// clears isMoving, so the puppet stays still until ChangeToFinish is called.
			if (currentMoveLength >= maxMoveLength && moveSpeedX > 0f)
			{
				ChangeToFinish();
			}
			if (IsHitEnemy() && moveSpeedX > 0f)
			{
				ChangeToAttack();
			}
			// With maxMoveLength 10 and deltaXToFinishPlayer 2, the owner is told to go back to
			// idle 2 units before the puppet reaches its start, once, and the puppet is removed at 0.
			if (currentMoveLength <= deltaXToFinishPlayer && moveSpeedX < 0f && !hasFinishPlayer)
			{
				hasFinishPlayer = true;
				PlayerFinish();
			}
			if (currentMoveLength <= 0f && moveSpeedX < 0f)
			{
				Remove();
			}
		}
	}

	public bool IsHitEnemy()
	{
		// Colliders without a PlayerController are ignored. Any hit whose type differs from
		// skillType counts as an opponent.
		hits = Physics2D.RaycastAll(rayOrighinal.position, IsFaceRight() ? Vector2.right : Vector2.left, rayLength);
		foreach (RaycastHit2D hit in hits)
		{
			PlayerController target = hit.collider.gameObject.GetComponent<PlayerController>();
			if (target == null)
			{
				continue;
			}
			if (target.currentTypeObject != skillType)
			{
				return true;
			}
		}
		return false;
	}

	public void ChangeToAttack()
	{
		isMoving = false;
		moveSpeedX = 0f;
		animator.Play(attackName);
	}

	public void ChangeToFinish()
	{
		moveSpeedX = moveFinishSpeed;
		animator.Play(finishName);
		isMoving = true;
	}

	public void PlayerFinish()
	{
		if (skillType == PlayerController.type_object.PLAYER)
		{
			// The coroutine is started by name on the controller of the puppet's own side.
			PlayerSpawner.instance.playerController.StartCoroutine("ReturnIdleAfterUseSkill");
		}
		else
		{
			PlayerSpawner.instance.enemyController.StartCoroutine("ReturnIdleAfterUseSkill");
		}
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
	}

	private void OnTriggerStay2D(Collider2D other)
	{
	}

	private void OnBecameInvisible()
	{
	}
}
