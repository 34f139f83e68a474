/*
 * Moves a dash skill forward while isMoving is set. Each frame it hits the first opposing fighter
 * within atkLength with a light attack at minMoveSpeed, up to maxTimeCastAtk times, then lands one
 * strong attack and returns to maxMoveSpeed.
 */
using UnityEngine;

public class KibaDashSkill : MonoBehaviour {
	public float moveSpeed;
	public float atkLength;
	public float atkDamage;
	public bool isMoving;
	public Transform rayOrigional;
	
	UtilSkillHelper skillHelper;
	PlayerController enemy;

	public int maxTimeCastAtk;
	public int currentTimeCastAtk;
	public float maxMoveSpeed;
	public float minMoveSpeed;


	public bool hasAttackLastHit;

	void Start()
	{
		skillHelper = GetComponent<UtilSkillHelper>();
	}

	void Update () {
		if(isMoving)
		{
			transform.Translate(new Vector2(moveSpeed * Time.deltaTime,0));
			// The target is cast again every frame, so when it is lost the speed keeps its last
			// value.
			enemy = skillHelper.CastFirstEnemy(atkLength);
			if(enemy!=null)
			{
				if(currentTimeCastAtk < maxTimeCastAtk)
				{
					moveSpeed = minMoveSpeed;
					currentTimeCastAtk ++;
					enemy.GetLightAttack(atkDamage);
					OnePieceSoundManager.Instance.MakeNormalHitSound();
					SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
				}
				else{
					moveSpeed = maxMoveSpeed;
					if(!hasAttackLastHit)
					{
						hasAttackLastHit = true;
						enemy.GetStrongAttack(atkDamage);
						OnePieceSoundManager.Instance.MakeNormalHitSound();
						SpecialEffectsHelper.Instance.GenRandomSkillEffect(enemy.gameObject);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Call before each dash so the light-hit count and the final hit start over.
	/// </summary>
	public void ResetState()
	{
		moveSpeed = maxMoveSpeed;
		currentTimeCastAtk = 0;
		hasAttackLastHit = false;

	}
	
}
