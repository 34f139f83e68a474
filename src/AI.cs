/*
 * Drives a computer-controlled fighter as a state machine over type_behaviour. Start links it to
 * its own PlayerController and to the opposing one from PlayerSpawner, then loads tuning values.
 * Each frame, Update acts on current_behaviour by casting a view ray, moving, attacking, using a
 * skill or fleeing. Transitions come from the public ChangeTo methods and from coroutines that
 * wait and then pick the next behaviour at random, weighted by whether a skill is usable. Flags
 * such as firstTimeIdle, hasSwitchDirectionAttack, isSafe and hasTouchEdgeScreen stop a coroutine
 * from being started again every frame while one is pending.
 */
using UnityEngine;
using System.Collections;

public class AI : MonoBehaviour {
	public enum type_behaviour{
		SIMPLE_ATTACK,
		SKILL_ATTACK,
		IDLE,
		RUN_AWAY,
		DAMAGED
	}
	
	/// <summary>
	/// Selects which branch of Update runs. DAMAGED has no branch, so the AI issues no commands
	/// until another method sets a behaviour.
	/// </summary>
	public type_behaviour current_behaviour;
	public PlayerController characterController;
	[HideInInspector]
	protected BoxCollider2D box2D;
	protected RaycastHit2D[] hits;
	/// <summary>
	/// Reach of the ray cast by CastView. Start does not load it; ChangeToAttack sets it to
	/// attackViewLength and ChangeToSkillAttack sets it to the chosen skill's range.
	/// </summary>
	public float viewLength;
	public float attackViewLength;
	public float IDLE_COOLDOWN = 0f;
	public float delaySwitchDirectionAttack = 0f;
	public float delayChangeBehaviourAfterRunaway;
	public float delaySwitchDirectionSkill = 0f;
	/// <summary>
	/// Taken from the controller's skillStatus in Start. It is indexed from zero, while the skill
	/// numbers passed to UseSkill start at one.
	/// </summary>
	SkillStatus[] skills;
	public float[] skillViewsLength;
	/// <summary>
	/// One-based number of the skill chosen by ChangeToSkillAttack, so arrays indexed per skill are
	/// read with indexUsingSkill-1.
	/// </summary>
	public int indexUsingSkill=0;
	
	public bool faceRight;

	public int currentTimeChangeDirection; //the number of time has changed direction
	public int maxTimeChangeDirection; //the number of time need change to skill attack
	
	public float dangerDistance; // < will run away
	public bool firstTimeIdle;
	
	public bool hasJumpInIdleState;

	public float currentTimeInRunaway;
	public float periodTimeInRunaway;
	
	public bool isSafe; 
	public bool hasTouchEdgeScreen; // running away state
	/// <summary>
	/// The code tests Random.value &gt; percentJump, so this is the chance of not jumping: 0.3
	/// gives roughly a 70% chance of a jump.
	/// </summary>
	public float percentJump;
	
	public bool hasSwitchDirectionAttack;
	public bool isUsingSkill;
	
	public float minX;
	public float maxX;

	public float jumpBackDistance;
	public float percentUseSKillIfAvailable;

	public float minDangerDistance; //min range random
	public float maxDangerDistance; //max range random

	bool hasDogleSkill;

	public bool[] skillWaitPlayerIdle;  //when this skill is used,ai will wait player charge mode or lower atk mode
	
	/// <summary>
	/// The opposing fighter: the enemy controller when this object is the PLAYER type, the player
	/// controller when it is the ENEMY type.
	/// </summary>
	private PlayerController enemy;

	void Start () {
		box2D = GetComponent<BoxCollider2D>();
		characterController = GetComponent<PlayerController>();
		if(characterController.currentTypeObject == PlayerController.type_object.PLAYER)
			enemy = PlayerSpawner.instance.enemyController;
		else if(characterController.currentTypeObject == PlayerController.type_object.ENEMY)
			enemy = PlayerSpawner.instance.playerController;

		skills = characterController.skillStatus;

		faceRight = characterController.GetIntDirection() == 1 ? true : false;

		// Every tuning value below comes from one record loaded by a fixed name.
		AIInfo aiInfo = AiInfoContainer.Load("monstercollection").aiInfo;
		attackViewLength = aiInfo.atkViewLength;
		IDLE_COOLDOWN = aiInfo.idleCooldown;
		delaySwitchDirectionSkill = aiInfo.delaySwitchDirectionSkill;
		delaySwitchDirectionAttack = aiInfo.delaySwitchDirectionAttack;
		delayChangeBehaviourAfterRunaway = aiInfo.delayChangeBehaviourAfterRunaway;
		maxTimeChangeDirection = aiInfo.maxTimeChangeDirection;
		dangerDistance = aiInfo.dangerDistance;
		percentJump = aiInfo.percentJump;
		minX = aiInfo.minX;
		maxX = aiInfo.maxX;
		jumpBackDistance = aiInfo.jumpbackDistance;
		percentUseSKillIfAvailable = aiInfo.percentUseSKillIfAvailable;
		minDangerDistance = aiInfo.minDangerDistance;
		maxDangerDistance = aiInfo.maxDangerDistance;
	}
	
	// Update is called once per frame
	void Update () {
		// Facing is read from the controller each frame because turns happen through
		// characterController.SwitchDirection.
		faceRight = characterController.GetIntDirection() == 1 ? true : false;
		switch(current_behaviour)
		{
		case type_behaviour.SIMPLE_ATTACK:
			// More than one hit is needed before searching for an opposing PlayerController.
			// Anything else in view falls through to the behind check and the move step.
			hits = CastView();
			if(hits.Length > 1 && IsHitPlayer(hits))
				characterController.Attack();
			else if(IsPlayerBehind())
			{
				//change to idle
				if(!hasSwitchDirectionAttack)
				{
					hasSwitchDirectionAttack = true;
					StartCoroutine(SwitchDirectionAttackThread());
				}
			}
			else
			{
				if(faceRight)
					characterController.ChangeToMoveRight();
				else
					characterController.ChangeToMoveLeft();
				// Jumps to dodge an enemy skill at most once per attack phase. ChangeToAttack and
				// the turn coroutine clear hasDogleSkill again.
				if(enemy.IsUsingSkill() && Random.value > percentJump && !hasDogleSkill)
				{
					hasDogleSkill = true;
					characterController.Jump();
				}
			}
			break;
		case type_behaviour.IDLE:
			// ChangeBehaviour clears firstTimeIdle before its first yield, so only one decision
			// coroutine starts each time idle is entered.
			if(firstTimeIdle)
			{
				StartCoroutine(ChangeBehaviour(IDLE_COOLDOWN));
			}
			else
			{
				Debug.DrawRay(box2D.bounds.center,(GetIntDirection() == 1 ? Vector2.right : Vector2.left) * jumpBackDistance,Color.green);
				// On later idle frames, the fighter backs off once when the enemy comes within
				// jumpBackDistance: it may jump, then moves away from the enemy's side.
				if(CaculateDistanceFromPlayer() < jumpBackDistance && !hasJumpInIdleState)
				{
					hasJumpInIdleState = true;
					if(Random.value > percentJump)
						characterController.Jump();
					if(IsEnemyToRight())
					{
						characterController.ChangeToMoveLeft();
					}	
					else
					{
						characterController.ChangeToMoveRight();
					}
				}
			}
			break;
		case type_behaviour.SKILL_ATTACK:
			// Nothing happens while a skill runs. ChangeToIdleAfterSKill, AwakeAfterShock,
			// ChangeToSkillAttack and SwitchDirectionSkillThread clear this flag.
			if(isUsingSkill) break;
			hits = CastView();
			// As in SIMPLE_ATTACK, anything in view that is not the enemy falls through to turning
			// or moving.
			if(hits.Length >1 && IsHitPlayer(hits))
			{
				// A skill marked in skillWaitPlayerIdle is held back while the enemy moves, jumps
				// or lies untouchable. The AI charges instead and fires once the enemy is still.
				if(skillWaitPlayerIdle[indexUsingSkill-1] == false)
				{	
					characterController.UseSkill(indexUsingSkill);
				}
				else if(enemy.IsMoving() || enemy.isJumping || enemy.unGetDamageWhileLying)
				{
					characterController.Charge();
				}
				else
				{
					characterController.UseSkill(indexUsingSkill);
				}
			}
			else if( !isUsingSkill)
			{
				// No flag guards this call, but the coroutine sets IDLE before its first wait, so
				// Update stays out of this branch until it finishes.
				if(IsPlayerBehind())
				{	
					//set ai to idle
					StartCoroutine(SwitchDirectionSkillThread());
				}
				else
				{
					if(faceRight)
						characterController.ChangeToMoveRight();
					else
						characterController.ChangeToMoveLeft();
				}
			}
			break;
		case type_behaviour.RUN_AWAY:
			// Once the edge is reached, the branch returns at once and the fighter stops steering
			// until ChangeBehaviourAfterRunaway chooses again.
			if(hasTouchEdgeScreen) return;
			// Once safe, the coroutine is already pending, so reaching the edge starts no second one.
			if(HasTouchEdgeScreen() && !isSafe)
			{
					hasTouchEdgeScreen = true;
					if(Random.value > percentJump)
							characterController.Jump();
					StartCoroutine(ChangeBehaviourAfterRunaway());
			}
			// Every periodTimeInRunaway seconds the timer restarts and the fighter may jump, but
			// not while charging.
			currentTimeInRunaway += Time.deltaTime;
			if(currentTimeInRunaway >= periodTimeInRunaway)
			{
				currentTimeInRunaway = 0f;
				if(Random.value > percentJump && !characterController.IsCharging())
					characterController.Jump();
				
			}
			
			// While closer than dangerDistance, the fighter flees away from the enemy's side.
			// ResetRunawayState draws a new dangerDistance for each flight.
			float distance = Vector2.Distance(transform.position,enemy.transform.position);
			if(distance < dangerDistance)
			{
				if(IsEnemyToRight())
				{
					characterController.ChangeToMoveLeft();
				}
				else
				{
					characterController.ChangeToMoveRight();
				}
			}
			else if(!isSafe)
			{
				isSafe = true;
				StartCoroutine(ChangeBehaviourAfterRunaway());
			}
			break;
		}
	}
	
	public bool HasFinishRunawayState()
	{
		if(hasTouchEdgeScreen || isSafe) return true;
		return false;
	}
	/// <summary>
	/// Clears both end flags and draws a danger distance between minDangerDistance and
	/// maxDangerDistance, so each flight flees to a different range.
	/// </summary>
	public void ResetRunawayState()
	{
		hasTouchEdgeScreen = false;
		isSafe = false;
		dangerDistance = Random.Range(minDangerDistance,maxDangerDistance);
	}
	public RaycastHit2D[] CastView()
	{
		// Casts from the collider centre in the facing direction and returns every collider within
		// viewLength, not only the first.
		return Physics2D.RaycastAll(box2D.bounds.center,GetIntDirection() == 1 ? Vector2.right : Vector2.left,viewLength);
		
	}
	
	/// <summary>
	/// Facing comes from the Y rotation: exactly 0 gives 1 (right), and any other value, such as
	/// 180, gives -1.
	/// </summary>
	public int GetIntDirection()
	{
		float yRotation = transform.rotation.eulerAngles.y;
		if(yRotation == 0)
		{
			return 1;
		}
		return -1;
	}
	
	/// <summary>
	/// Setting firstTimeIdle makes the next IDLE frame start ChangeBehaviour. The three idle
	/// entries differ only in what the controller is told and in whether isUsingSkill is cleared.
	/// </summary>
	public void ChangeToIdle()
	{
		current_behaviour = type_behaviour.IDLE;
		characterController.ChangeToIdle();
		hasJumpInIdleState =false;
		firstTimeIdle = true;
	}

	public void ChangeToIdleAfterCombo()
	{
		current_behaviour = type_behaviour.IDLE;
		characterController.Charge();
		firstTimeIdle = true;
		hasJumpInIdleState =false;
	}
	public void ChangeToIdleAfterSKill()
	{
		current_behaviour = type_behaviour.IDLE;
		isUsingSkill = false;
		firstTimeIdle = true;
		hasJumpInIdleState = false;
	}
	
	/// <summary>
	/// When a skill is usable, the wait is halved (a cooldown of 2 becomes 1 second) and a skill is
	/// taken with chance percentUseSKillIfAvailable. Otherwise Random.Range(1,4) yields 1, 2 or 3:
	/// attack, skill-or-attack, or run away.
	/// </summary>
	public IEnumerator ChangeBehaviour(float delayTime)
	{
		firstTimeIdle = false;
		if(CanUseSkill())
		{
			delayTime/=2;
		}
		characterController.Charge();
		yield return new WaitForSeconds(delayTime);
		if(CanUseSkill() && Random.value < percentUseSKillIfAvailable)
				ChangeToSkillAttack(); 	
		else{
			int index_behaviour = Random.Range(1,4);
			switch(index_behaviour)
			{
			case 1:
				ChangeToAttack();
				break;
			case 2:
				if(CanUseSkill())
					ChangeToSkillAttack();
				else
					ChangeToAttack();
				break;
			case 3:
				current_behaviour = AI.type_behaviour.RUN_AWAY;
			    ResetRunawayState();
			    currentTimeInRunaway = 0f;
				break;
			}
		}
	}
	
	/// <summary>
	/// The wait depends on how the flight ended. With a base of 1 second: clear of danger with no
	/// usable skill waits 2, reaching the edge waits 0.5, otherwise 1. isSafe is tested first.
	/// </summary>
	public IEnumerator ChangeBehaviourAfterRunaway()
	{
		firstTimeIdle = false;
		characterController.Charge();
		float delayTime;
		if(isSafe && !CanUseSkill())
		{
			delayTime = delayChangeBehaviourAfterRunaway*2;
		}
		else if(hasTouchEdgeScreen)
		{
			delayTime = delayChangeBehaviourAfterRunaway/2;
		}
		else
		{
			delayTime = delayChangeBehaviourAfterRunaway;
		}
		yield return new WaitForSeconds(delayTime);
		// Random.Range(1,3) gives only 1 or 2, so a flight is never followed directly by another
		// flight.
		int index_behaviour = Random.Range(1,3);
		switch(index_behaviour)
		{
		case 1:
			ChangeToAttack();
			break;
		case 2:
			if(CanUseSkill())
				ChangeToSkillAttack();
			else
				ChangeToAttack();
			break;
		}
	}
	
	/// <summary>
	/// Recovery picks a skill with 80% chance when one is usable; otherwise it attacks or flees
	/// with even odds.
	/// </summary>
	public void AwakeAfterShock()
	{
		isUsingSkill=false;
		if(CanUseSkill() && Random.value < 0.8f)
			ChangeToSkillAttack(); 	
		else{
			int index_behaviour = Random.Range(1,3);
			switch(index_behaviour)
			{
			case 1:
				ChangeToAttack();
				break;
			case 2:
				current_behaviour = AI.type_behaviour.RUN_AWAY;
				ResetRunawayState();
				currentTimeInRunaway = 0f;
				break;
			}
		}
	}
	
	/// <summary>
	/// True if any entry in the skill status array is usable; an empty array gives false.
	/// </summary>
	public bool CanUseSkill()
	{
		foreach(SkillStatus skill in skills)
		{
			if(skill.canUseSkill)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Draws 1 to 3 until that skill is usable, so it returns only when one of the first three
	/// skills has canUseSkill set. The result is one-based.
	/// </summary>
	public int GetRandomSkillIndex()
	{
		while(true)
		{
			int indexSkill = Random.Range(1,4); //skill index begin at 1 to 3
			if(skills[indexSkill-1].canUseSkill)
				return indexSkill;
		}
	}
	
	/// <summary>
	/// Prefers SmartChooseSkill's pick, converted from zero-based to one-based, and falls back to a
	/// random usable skill. The view ray then takes that skill's range.
	/// </summary>
	public void ChangeToSkillAttack()
	{
		int indexSkill;
		if(SmartChooseSkill() != -1)
			indexSkill = SmartChooseSkill()+1; // +1 to return the skill index
		else
			indexSkill = GetRandomSkillIndex();
		current_behaviour = type_behaviour.SKILL_ATTACK;
		viewLength = skillViewsLength[indexSkill-1];
		indexUsingSkill = indexSkill;
		isUsingSkill = false;
	}
	
	public void ChangeToAttack()
	{
		viewLength = attackViewLength;
		current_behaviour = type_behaviour.SIMPLE_ATTACK;
		hasSwitchDirectionAttack = false;
		hasDogleSkill = false;
	}
	
	/// <summary>
	/// Each call counts a turn. With maxTimeChangeDirection 4, the second turn forces a skill if
	/// one is usable, and the fourth resets the count to 0 and takes a skill if usable. Other turns
	/// take a skill with chance percentUseSKillIfAvailable. Only the attack path calls
	/// SwitchDirection.
	/// </summary>
	public IEnumerator SwitchDirectionAttackThread()
	{
		current_behaviour = type_behaviour.IDLE;
		characterController.ChangeToIdle();
		currentTimeChangeDirection++;
		

		
		yield return new WaitForSeconds(delaySwitchDirectionAttack);
		if(currentTimeChangeDirection < maxTimeChangeDirection)
		{
			if(CanUseSkill() && currentTimeChangeDirection == maxTimeChangeDirection-2)
			{
				ChangeToSkillAttack();
			}
			else if(CanUseSkill() && Random.value < percentUseSKillIfAvailable)
			{
				ChangeToSkillAttack();
			}
			else
			{
				current_behaviour = type_behaviour.SIMPLE_ATTACK;
				hasDogleSkill = false;
				characterController.SwitchDirection();
			}
		}
		else
		{
			currentTimeChangeDirection = 0;
			if(CanUseSkill())
			{
				ChangeToSkillAttack();
			}
			else
			{
				current_behaviour = type_behaviour.SIMPLE_ATTACK;
				hasDogleSkill = false;
				characterController.SwitchDirection();
			}
		}
			// Cleared last, so Update can start another turn only after this one has decided.
			hasSwitchDirectionAttack = false;
	}
	
	/// <summary>
	/// Charges while idle for delaySwitchDirectionSkill, then turns and resumes the same skill. It
	/// shares the turn counter with the attack version.
	/// </summary>
	public IEnumerator SwitchDirectionSkillThread()
	{
		current_behaviour = type_behaviour.IDLE;
		characterController.Charge();
		currentTimeChangeDirection++;
		
		yield return new WaitForSeconds(delaySwitchDirectionSkill);
		current_behaviour = type_behaviour.SKILL_ATTACK;
		isUsingSkill = false;
		characterController.SwitchDirection();
	}
	
	/// <summary>
	/// Equal x counts as right, so a fleeing fighter at the same x moves left.
	/// </summary>
	public bool IsEnemyToRight()
	{
		return enemy.transform.position.x >= transform.position.x;
	}
	
	
	/// <summary>
	/// Stopping every coroutine first keeps a pending wait from replacing DAMAGED when it ends.
	/// </summary>
	public void GetDamage()
	{
		StopAllCoroutines();
		current_behaviour = type_behaviour.DAMAGED;
	}

	public bool HasTouchEdgeScreen()
	{
		return (transform.position.x <= minX || transform.position.x >= maxX);
	}

	public float CaculateDistanceFromPlayer()
	{
		return Vector2.Distance(transform.position,enemy.transform.position);
	}

	/// <summary>
	/// Behind means on the side opposite faceRight. At the same x the enemy is not behind.
	/// </summary>
	public bool IsPlayerBehind()
	{
		if((faceRight && enemy.transform.position.x < transform.position.x) || (!faceRight && enemy.transform.position.x > transform.position.x))
			return true;
		return false;
	}
	/// <summary>
	/// True at the first hit that carries a PlayerController of a different type than this fighter;
	/// hits without one are skipped.
	/// </summary>
	public bool IsHitPlayer(RaycastHit2D[] hits)
	{
		foreach(RaycastHit2D hit in hits)
		{
			PlayerController hitPlayer = hit.collider.gameObject.GetComponent<PlayerController>();
			if(hitPlayer == null) continue;
			if(hitPlayer.currentTypeObject != characterController.currentTypeObject)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the zero-based index of the longest-range skill when the enemy is at least that far
	/// away and the skill is usable, else -1. With ranges 1, 3, 2 and distance 3.5 it returns 1,
	/// which ChangeToSkillAttack turns into skill 2.
	/// </summary>
	public int SmartChooseSkill()
	{
		float distance = CaculateDistanceFromPlayer();
		if(distance >= GetMaxSkillViewLength() && characterController.skillStatus[GetIndexOfFartestSkill()].canUseSkill)
		{
			return GetIndexOfFartestSkill();
		}
		return -1;
	}
	/// <summary>
	/// Needs at least one entry in skillViewsLength.
	/// </summary>
	private float GetMaxSkillViewLength()
	{
		float max = skillViewsLength[0];
		for(int i=1;i<skillViewsLength.Length;i++)
		{
			max = max > skillViewsLength[i] ? max : skillViewsLength[i];
		}
		return max;

	}
	/// <summary>
	/// The strict comparison keeps the first of equal ranges.
	/// </summary>
	private int GetIndexOfFartestSkill()
	{
		int index = 0;
		float length = skillViewsLength[index];
		for(int i=1;i<skillViewsLength.Length;i++)
		{
			if(length < skillViewsLength[i])
			{
				length = skillViewsLength[i];
				index = i;
			}
		}
		return index;
	}

}
