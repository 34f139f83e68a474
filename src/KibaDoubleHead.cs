/*
 * Runs a timed dash skill for the character on the same object. ChangeToSkillMove calls
 * ChangeToBatTu, plays loopState and starts EndThread, which after timeSkill seconds stops the
 * dash, calls ChangeToNonBatTu and plays endState. While isMoving is set, Update moves the object
 * along its local x axis and, once an opponent is within atkLength, lands light hits until
 * maxTimeCastAtk of them have landed, then one strong hit. Start must run before
 * ChangeToSkillMove, because it fetches the components that ChangeToSkillMove uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KibaDoubleHead : MonoBehaviour
{
	public AI ai;

	public PlayerController playerController;

	private Animator animator;

	public float moveSpeed;

	public float atkLength;

	public float damage;

	public float timeSkill;

	public float delaySwitchDirection;

	public bool isMoving;

	public string loopState;

	public string endState;

	private bool isEnemy;

	private bool isSwitchingDirection;

	private PlayerController enemy;

	private UtilSkillHelper skillhelper;

	public float fastMoveSpeed;

	public float slowMoveSpeed;

	public float currentTimeCastAtk;

	public float maxTimeCastAtk;

	public bool hasAtkLastHit;

	private void Start()
	{
		ai = GetComponent<AI>();
		playerController = GetComponent<PlayerController>();
		animator = GetComponent<Animator>();
		skillhelper = GetComponent<UtilSkillHelper>();
		isEnemy = ((playerController.currentTypeObject == PlayerController.type_object.ENEMY) ? true : false);
	}

	private void Update()
	{
		if (isMoving)
		{
			transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0f));
			// The target is replaced only when a new one is found, so it stays set after leaving
			// range.
			if (skillhelper.CastFirstEnemy(atkLength) != null)
			{
				enemy = skillhelper.CastFirstEnemy(atkLength);
			}
			if (enemy)
			{
				// The counter goes up once per frame, not per second. With maxTimeCastAtk 5, five
				// frames in contact give five light hits at slow speed, and then the dash returns
				// to fast speed.
				if (currentTimeCastAtk < maxTimeCastAtk)
				{
					currentTimeCastAtk += 1f;
					moveSpeed = slowMoveSpeed;
					enemy.GetLightAttack(damage);
					SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
				}
				else
				{
					moveSpeed = fastMoveSpeed;
					if (!hasAtkLastHit)
					{
						hasAtkLastHit = true;
						enemy.GetStrongAttack(damage);
					}
				}
			}
		}
	}

	public void ChangeToSkillMove()
	{
		// The target is cleared so the last cast's opponent is not hit at once.
		enemy = null;
		playerController.ChangeToBatTu();
		animator.Play(loopState);
		isMoving = true;
		moveSpeed = fastMoveSpeed;
		currentTimeCastAtk = 0f;
		hasAtkLastHit = false;
		StartCoroutine(EndThread());
	}

	private IEnumerator EndThread()
	{
		yield return new WaitForSeconds(timeSkill);
		isMoving = false;
		playerController.ChangeToNonBatTu();
		animator.Play(endState);
	}

	private IEnumerator SwitchDirection()
	{
		isSwitchingDirection = true;
		yield return new WaitForSeconds(delaySwitchDirection);
		playerController.SwitchDirection();
		isSwitchingDirection = false;
	}
}
