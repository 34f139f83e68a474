/*
 * Moves a skill object by its own speeds every frame and damages any PlayerController whose
 * currentTypeObject differs from skillType. Damage arrives by three paths: CastAttack, called from
 * outside, raycasts along the facing direction; OnTriggerEnter2D hits on contact; and
 * OnTriggerStay2D repeats CastAttackByBox every castAtkDelay seconds while isCastingAttack is set.
 * Facing comes from the Y euler angle, where exactly 0 means right. Outside the explosion branch,
 * a struck player is turned to face back toward the skill.
 */
using UnityEngine;

public class SkillObjectOnePiece:MonoBehaviour {
	public PlayerController.type_object skillType;
    public float damage;
    public float moveSpeedX;
    public float moveSpeedY;
    public Transform rayOrighinal;
    public float rayLength;
    public bool hasExplosionState;
    public bool isStayWhenDissappear;
    /// <summary>
    /// Filled on each CastAttack call and kept until the next one; protected, so subclasses can
    /// read it.
    /// </summary>
    protected RaycastHit2D[] hits;
    public bool isLightSkill;

    public bool isCastingAttack;
    public float castAtkDelay;
    /// <summary>
    /// One timer shared by every collider that stays in the trigger, because OnTriggerStay2D runs
    /// once per collider, so two staying targets advance it twice per physics step.
    /// </summary>
    public float currentTimeCastAtk;


    // Update is called once per frame
    private void Update () {
        Debug.DrawRay(rayOrighinal.position ,(IsFaceRight() ? Vector2.right : Vector2.left) * rayLength, Color.green);
        // Translate moves in local space by default, so a skill turned 180 on Y travels left with
        // a positive moveSpeedX.
        transform.Translate(new Vector2(moveSpeedX * Time.deltaTime, moveSpeedY * Time.deltaTime));
		
	}

    /// <summary>
    /// 0 selects a light attack and any other value a strong one.
    /// </summary>
    public virtual void CastAttack(int isStrongAtk)
    {
        // RaycastAll collects every collider on the ray, so each enemy within rayLength is hit,
        // not only the nearest.
        hits = Physics2D.RaycastAll(rayOrighinal.position, IsFaceRight() ? Vector2.right : Vector2.left, rayLength);
        foreach(RaycastHit2D hit in hits)
        {
            PlayerController player = hit.collider.gameObject.GetComponent<PlayerController>();
            if(player == null)
            {
                continue;
            }
           
			if (player.currentTypeObject != this.skillType)
			{
                if(this.IsFaceRight())
                {
                    player.ChangeDirection("left");
                }
                else
                {
                    player.ChangeDirection("right");
                }

                    SpecialEffectsHelper.Instance.GenRandomSkillEffect(hit.collider.gameObject);

				if (isStrongAtk == 0)
				{
                    player.GetLightAttack(this.damage);
				}
				else {
					player.GetStrongAttack(this.damage);
				}
                // Exploding skills skip the normal hit sound here.
                if (!this.hasExplosionState)
                {
                    OnePieceSoundManager.Instance.MakeNormalHitSound();
                }
            }
        }
    }

    public bool IsEnemy(Collider2D other)
    {
        PlayerController playerController = other.GetComponent<PlayerController>();
        if (playerController == null)
        {
            return false;
        }
        if (playerController.currentTypeObject == skillType)
        {
            return false;
        }
        else {
            return true;
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (IsEnemy(other))
        {
            OnePieceSoundManager.Instance.MakeNormalHitSound();
            PlayerController playerController = other.GetComponent<PlayerController>();
            // This branch freezes the skill, plays Explosion and always deals a light attack,
            // ignoring isLightSkill, and it does not turn the target.
            if (hasExplosionState)
            {
  
                this.moveSpeedX = 0;
                this.moveSpeedY = 0;
                this.GetComponent<Animator>().Play("Explosion");
                OnePieceSoundManager.Instance.MakeBombSound();
				playerController.GetLightAttack(damage);

			}
			else
			{
				if (this.IsFaceRight())
				{
					playerController.ChangeDirection("left");
				}
				else
				{
					playerController.ChangeDirection("right");
				}
				if (isLightSkill)
				{
					playerController.GetLightAttack(damage);
				}
				else
				{
					playerController.GetStrongAttack(damage);
				}

                SpecialEffectsHelper.Instance.GenRandomSkillEffect(other.gameObject);


			}


        }
    }


    private void OnTriggerStay2D(Collider2D other)
    {
        if (isCastingAttack)
        {
            currentTimeCastAtk += Time.deltaTime;
            // Strict comparison: with castAtkDelay 0.5, the hit lands on the first step where the
            // total passes 0.5, and the reset to 0 drops any time beyond it.
            if (this.currentTimeCastAtk > this.castAtkDelay)
            {
                this.currentTimeCastAtk = 0;
                this.CastAttackByBox(other);
            }
        }
    }

    public void CastAttackByBox(Collider2D other)
    {
        PlayerController player = other.gameObject.GetComponent<PlayerController>();
        if (player == null)
        {
            return;
        }
        if (player.currentTypeObject != this.skillType)
        {
            if (this.IsFaceRight())
            {
                player.ChangeDirection("left");
            }
            else
            {
                player.ChangeDirection("right");
            }
            SpecialEffectsHelper.Instance.GenRandomSkillEffect(other.gameObject);
            player.GetLightAttack(this.damage);
            OnePieceSoundManager.Instance.MakeNormalHitSound();
        }
    } 

    public bool IsFaceRight()
    {
        // Exact float comparison, so any Y angle other than exactly 0, such as 180, counts as
        // facing left.
        if (transform.rotation.eulerAngles.y == 0)
        {
            return true;
        } else
        {
            return false;
        }
    }

    private void OnBecameInvisible()
    {

		// Runs when no camera renders the object any longer; objects flagged to stay survive off
		// screen.
		if (!isStayWhenDissappear)
		{
			Destroy(gameObject);
		}
    }

    public void Remove()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Deactivates without destroying, so the object can be enabled again.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public int GetIntDirection()
    {
        // Same rule as IsFaceRight, returned as a sign: 1 for right, -1 for every other angle.
        float yEulerAngles = transform.rotation.eulerAngles.y;

      

        if (yEulerAngles == 0)
        {
            return 1;
        }
        else {
            return -1;
        }
    }
}
