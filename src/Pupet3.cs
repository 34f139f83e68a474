/*
 * Makes a puppet that can grab an opponent, hit them while held, and release them. CatchEnemy
 * freezes the opposing controller as a Static body at catchTransform, stuns it, saves its scale
 * and shrinks it to 0.1. CastAttack then hits the held opponent. ChangeToFinish picks its
 * animation by whether a catch happened. GenEnemy restores the opponent's body and scale, turns
 * them, deals a strong hit and plays "Die". StunEnemy stuns the opponent without catching them.
 */
using UnityEngine;

public class Pupet3 : SkillObjectOnePiece
{
	public string finishAttack;

	public string finishNormal;

	public string loopName;

	public bool isMoving;

	private Animator animator;

	public float deltaXToFinishPlayer;

	public bool isCatchEnemy;

	public PlayerController enemy;

	public Transform catchTransform;

	private float origionalScaleX;

	private float origionalScaleY;

	private void Start()
	{
		animator = GetComponent<Animator>();
		// Rotation is frozen so the body does not spin once StartToFallDown makes it Dynamic.
		GetComponent<Rigidbody2D>().freezeRotation = true;
	}

	private void Update()
	{
		Debug.DrawRay(rayOrighinal.position, (IsFaceRight() ? Vector2.right : Vector2.left) * rayLength, Color.green);
		if (isMoving)
		{
			transform.Translate(new Vector2(moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime));
		}
		// Test key, only in test skill mode.
		if (PlayerSpawner.instance.isTestSkillMode && Input.GetKeyDown(KeyCode.T))
		{
			CatchEnemy();
		}
	}

	public void CatchEnemy()
	{
		// CatchEnemy acts only while nothing is held. The ray only decides whether to catch. The
		// object caught is the opposing controller from PlayerSpawner, not the collider the ray
		// hit.
		if (IsHitEnemy() && !isCatchEnemy && enemy == null)
		{
			if (skillType == PlayerController.type_object.ENEMY)
			{
				enemy = PlayerSpawner.instance.playerController;
			}
			else
			{
				enemy = PlayerSpawner.instance.enemyController;
			}
			isCatchEnemy = true;
			// A Static body keeps physics from moving the opponent away from catchTransform.
			enemy.rig2d.bodyType = RigidbodyType2D.Static;
			enemy.transform.position = catchTransform.position;
			enemy.GetStunForever(0f);
			// The scale is saved before shrinking, and GenEnemy puts it back, sign included.
			origionalScaleX = enemy.transform.localScale.x;
			origionalScaleY = enemy.transform.localScale.y;
			enemy.transform.localScale = new Vector2(0.1f, 0.1f);
		}
	}

	public void StartToFallDown()
	{
		GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
	}

	public void ChangeToLoop()
	{
		animator.Play(loopName);
	}

	public bool IsHitEnemy()
	{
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

	public void ChangeToFinish()
	{
		if (isCatchEnemy)
		{
			animator.Play(finishAttack);
		}
		else
		{
			animator.Play(finishNormal);
		}
	}

	public void GenEnemy()
	{
		if (isCatchEnemy)
		{
			enemy.rig2d.bodyType = RigidbodyType2D.Dynamic;
			enemy.transform.localScale = new Vector2(origionalScaleX, origionalScaleY);
			enemy.rig2d.bodyType = RigidbodyType2D.Dynamic;
			if (GetIntDirection() == 1)
			{
				enemy.ForceChangeDirection("left");
			}
			else
			{
				enemy.ForceChangeDirection("right");
			}
			// A held opponent at zero health or less is set to 1 before the strong hit.
			if (enemy.health <= 0f)
			{
				enemy.health = 1f;
			}
			enemy.GetStrongAttack(damage);
			enemy.animator.Play("Die");
		}
	}

	public override void CastAttack(int isStrongAtk)
	{
		if (isCatchEnemy)
		{
			// The opponent is turned against the puppet's facing. A puppet facing right turns them
			// left.
			if (IsFaceRight())
			{
				enemy.ChangeDirection("left");
			}
			else
			{
				enemy.ChangeDirection("right");
			}
			if (isStrongAtk == 0)
			{
				enemy.GetLightAttack(damage);
			}
			else
			{
				enemy.GetStrongAttack(damage);
			}
			OnePieceSoundManager.Instance.MakeNormalHitSound();
			SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
		}
	}

	public void StunEnemy()
	{
		if (IsHitEnemy())
		{
			if (skillType == PlayerController.type_object.ENEMY)
			{
				// The opponent is stunned only if the ray finds one, and damage is passed to
				// GetStunForever.
				PlayerSpawner.instance.playerController.GetStunForever(damage);
			}
			else
			{
				PlayerSpawner.instance.enemyController.GetStunForever(damage);
			}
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
