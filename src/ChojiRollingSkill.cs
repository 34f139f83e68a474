/*
 * Runs a rolling skill. ChangeToSkillMove plays the loop animation and moves the fighter along its
 * local x until EndThread stops it after timeSkill seconds. While moving, the first opposing
 * fighter found by the ray is remembered, hit lightly once per frame at slowMoveSpeed up to
 * maxTimeCastAtk times, then hit strongly once. ResetState clears the count, the last-hit flag and
 * the target before the next use.
 */
using UnityEngine;
using System.Collections;

public class ChojiRollingSkill : MonoBehaviour {

	public AI ai;
	public PlayerController playerController;
	public Transform rayOrigional;
	Animator animator;
	public float moveSpeed;
	public float atkLength;
	public float damage;
	public float timeSkill;
	public float delaySwitchDirection = 0f;
	public bool isMoving;
	public string loopState;
	public string endState;
	bool isEnemy;
	bool isSwitchingDirection;
	PlayerController enemy;
	
	UtilSkillHelper skillhelper;
	public float fastMoveSpeed;
	public float slowMoveSpeed;
	public float currentTimeCastAtk;
	public float maxTimeCastAtk;


	public bool hasAtkLastHit;
	// Use this for initialization
	void Start () {
		ai = GetComponent<AI>();
		playerController = GetComponent<PlayerController>();
		animator = GetComponent<Animator>();
		skillhelper = GetComponent<UtilSkillHelper>();
		isEnemy = playerController.currentTypeObject == PlayerController.type_object.ENEMY ? true : false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isMoving)
		{
			transform.Translate(new Vector2(moveSpeed * Time.deltaTime,0));
			PlayerController firstEnemy = skillhelper.CastFirstEnemy(rayOrigional,atkLength);
			if(firstEnemy!=null)
			{
				// The target stays set after the ray loses it, so hits continue until ResetState
				// clears it.
				enemy = firstEnemy;
			}
			if(enemy !=null)
			{
				if(currentTimeCastAtk < maxTimeCastAtk)
				{	
					// The counter advances once per frame, so the light hits are counted in
					// frames, not seconds.
					currentTimeCastAtk++;
					moveSpeed = slowMoveSpeed;
					enemy.GetLightAttack(damage);
					OnePieceSoundManager.Instance.MakeNormalHitSound();
					SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
				}
				else if(!hasAtkLastHit)
				{
					hasAtkLastHit = true;
					enemy.GetStrongAttack(damage);
					OnePieceSoundManager.Instance.MakeNormalHitSound();
					SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
				}
			}
			else
			{
				// Fast speed applies only until a target is found.
				moveSpeed = fastMoveSpeed;
			}
		}
	}
	public void ResetState()
	{
		currentTimeCastAtk = 0f;
		hasAtkLastHit = false;
		enemy = null;
	}
	public void ChangeToSkillMove()
	{
		animator.Play(loopState);
		isMoving = true;
		moveSpeed = fastMoveSpeed;
		StartCoroutine(EndThread());
	}
	IEnumerator EndThread()
	{
		yield return new WaitForSeconds(timeSkill);
		isMoving = false;
		animator.Play(endState);
	}

	public void CastLastRollingAtk()
	{

	}
}
