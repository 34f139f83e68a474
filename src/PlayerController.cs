/*
 * Drives one fighter, either the keyboard player or an AI-driven enemy, as a state machine over
 * type_state. Input or AI calls start moves, jumps, charges, attacks and skills, and hits from
 * CastAttack or outside callers push the target into STUN. Update moves a MOVING fighter inside
 * the arena limits, counts down the combo window and, while the attack key is held, keeps calling
 * Attack. Most state changes call StopAllCoroutines first, so a pending return-to-idle coroutine
 * from an earlier action is dropped when a new action starts; unGetDamageWhileLying, unShockable
 * and isDefend decide which hits land.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerController : AbstractCharacterControler {
    /// <summary>
    /// Side of the fighter. CastAttack only damages targets whose type differs, and PLAYER also
    /// turns on keyboard input and the player health bar.
    /// </summary>
    public enum type_object {
        PLAYER,
        ENEMY,
        SKILL
    }

    /// <summary>
    /// One state holds at a time. IDLE and MOVING allow jumps and charges, ATTACKING blocks a new
    /// attack step, SKILL blocks attacks and direction changes, and STUN blocks almost every
    /// action.
    /// </summary>
    public enum type_state {
        IDLE,
        MOVING,
        ATTACKING,
        SKILL,
        STUN,
        CHARGE
    }

    public type_object currentTypeObject;

    public type_state currentState;

    public float moveSpeed;

    public float jumpForce;

    /// <summary>
    /// Set by Jump and cleared here only on touching an object tagged Ground. While set, skills,
    /// charging and new jumps are refused, and ChangeToNormalLayer leaves the fighter on the
    /// invisible layer.
    /// </summary>
    public bool isJumping;

    public int maxTypeAtk;

    /// <summary>
    /// Zero-based step of the combo; it indexes attackDamages and wraps to 0 once it reaches
    /// maxTypeAtk.
    /// </summary>
    public int currentTypeAtk;

    /// <summary>
    /// Seconds left in the combo window. Each attack step refills it to MAX_COMBO_TIME, and when it
    /// runs out the combo restarts from step 0.
    /// </summary>
    public float currentComboTime;

    public float MAX_COMBO_TIME;

    public float currentTimeToIdle;

    public float MAX_TIME_TO_IDLE;

    public float delayTimeAfterSkill = 0.2f;

    public float delayTimeAtk;

    public float attackLength;

    public float[] attackDamages;

    public float[] skillAttackDamages;

    /// <summary>
    /// Damage of the move in progress, set by Attack or UseSkill and read by CastAttack when the
    /// hit lands.
    /// </summary>
    public float currentAtkDamage;

    public float stunDelay;

    public float shockDelay;

    /// <summary>
    /// Knockback forces used by the parameterless GetShock, applied away from the facing direction.
    /// </summary>
    public float shockXForce;

    public float shockYFoce;

    public SkillStatus[] skillStatus;

    [HideInInspector]
    public Slider healthBar;

    /// <summary>
    /// Health captured in Start, used as the denominator of the health bar ratio.
    /// </summary>
    [HideInInspector]
    protected float maxHealth;

    /// <summary>
    /// Each Awake overwrites it, so with several controllers in a scene it refers to the one that
    /// woke last.
    /// </summary>
    public static PlayerController instance;

    [HideInInspector]
    public BoxCollider2D box2D;

    protected RaycastHit2D[] attackHits;

    public AI aiController;

    /// <summary>
    /// True while knocked down by GetShock. Light and strong hits are ignored until a state change
    /// or ReturnIdleAfterShock clears it.
    /// </summary>
    public bool unGetDamageWhileLying;

    /// <summary>
    /// When true, hits still cost health but only a lethal one stuns or knocks down, and
    /// GetSpecialHit and GetStunForever are ignored. GetShock and the end of a skill reset it.
    /// </summary>
    public bool unShockable;

    /// <summary>
    /// Held true while the attack key is down, so Update calls Attack every frame.
    /// </summary>
    public bool isDoingCombo;

    /// <summary>
    /// When true, light and strong hits are ignored entirely, with no health loss.
    /// </summary>
    public bool isDefend;

    public Transform teleportPoint;

    /// <summary>
    /// When true, ListenInput ignores the keyboard.
    /// </summary>
    public bool autoController;

    private void Awake() {
        instance = this;
    }

    void Start() {
        base.Start();
        // maxHealth is taken from health as it stands after base.Start, so the bar starts full at
        // 1.
        maxHealth = health;

        if (currentTypeObject == type_object.PLAYER) {
            PlayerHealthBar.instance.SetValue(1f);
        }

        box2D = GetComponent<BoxCollider2D>();

        aiController = GetComponent<AI>();
    }

    void Update() {
        if (currentState == type_state.MOVING) {
            // Translate works in local space, and facing left is a 180 degree turn about y, so the
            // same positive moveSpeed carries the fighter leftward when it faces left.
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0f));

            // Clamp x into the arena bounds; with minPointX -8, a fighter at x -8.3 is put back at
            // -8.
            if (transform.position.x < GameController.Instance.minPointX) {
                transform.position = new Vector2(GameController.Instance.minPointX, transform.position.y);
            } else if (transform.position.x > GameController.Instance.maxPointX) {
                transform.position = new Vector2(GameController.Instance.maxPointX, transform.position.y);
            }
        }

        // Combo window countdown; once it crosses zero the next attack starts again at step 0.
        if (currentComboTime > 0f) {
            currentComboTime -= Time.deltaTime;

            if (currentComboTime <= 0f) {
                currentTypeAtk = 0;
            }
        }

        if (currentTypeObject == type_object.PLAYER) {
            ListenInput();
        }

        // Attack only starts a new step when the state is not ATTACKING, so holding the key chains
        // a new step each time the state leaves ATTACKING.
        if (isDoingCombo) {
            Attack();
        }
    }

    void ListenInput() {
        if (autoController) {
            return;
        }

        // P and O move the fighter to the invisible or normal collision layer.
        if (Input.GetKeyDown(KeyCode.P)) {
            LayerCollisionController.ChangeLayer(gameObject, LayerCollisionController.invisibleLayerName);
        }

        if (Input.GetKeyDown(KeyCode.O)) {
            LayerCollisionController.ChangeLayer(gameObject, LayerCollisionController.normalLayerName);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow)) {
            ChangeToMoveRight();
        } else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            ChangeToMoveLeft();
        }

        if (Input.GetKeyDown(KeyCode.T)) {
            Teleport();
        }

        // Releasing either arrow returns a MOVING fighter to idle; stun and charge are left alone.
        if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.RightArrow)) {
            if (!IsStun() && !IsCharging()) {
                StopMove();
            }
        }

        if (Input.GetKeyDown(KeyCode.Space)) {
            Jump();
        }

        if (Input.GetKeyDown(KeyCode.C)) {
            Charge();
        }

        if (Input.GetKeyUp(KeyCode.C)) {
            UnCharge();
        }

        if (Input.GetKeyDown(KeyCode.A)) {
            StartDoingCombo();
        }

        if (Input.GetKeyUp(KeyCode.A)) {
            FinishDoingCombo();
        }

        if (Input.GetKeyDown(KeyCode.S)) {
            UseSkill(1);
        }

        if (Input.GetKeyDown(KeyCode.D)) {
            UseSkill(2);
        }

        if (Input.GetKeyDown(KeyCode.F)) {
            UseSkill(3);
        }

        // K and L apply a 5-point light or strong hit to this fighter itself. Switching the body
        // to Static and back to Dynamic first stops its current motion.
        if (Input.GetKeyDown(KeyCode.K)) {
            rig2d.bodyType = RigidbodyType2D.Static;

            rig2d.bodyType = RigidbodyType2D.Dynamic;

            GetLightAttack(5f);
        }

        if (Input.GetKeyDown(KeyCode.L)) {
            rig2d.bodyType = RigidbodyType2D.Static;

            rig2d.bodyType = RigidbodyType2D.Dynamic;

            GetStrongAttack(5f);
        }
    }

    public void StopMove() {
        if (IsMoving()) {
            ChangeToIdle();
        }
    }

    public void StartDoingCombo() {
        isDoingCombo = true;
    }

    public void FinishDoingCombo() {
        isDoingCombo = false;
    }

    /// <summary>
    /// index is 1-based: skill 1 uses skillStatus[0], skillAttackDamages[0] and the Skill1
    /// animation. Outside test-skill mode a skill on cooldown is refused, and a skill already
    /// running is not restarted.
    /// </summary>
    public void UseSkill(int index) {
        if (!PlayerSpawner.instance.isTestSkillMode && !skillStatus[index - 1].canUseSkill) {
            return;
        }

        if (IsStun()) {
            return;
        }

        if (isJumping) {
            return;
        }

        if (currentState != type_state.SKILL) {
            currentAtkDamage = skillAttackDamages[index - 1];

            unGetDamageWhileLying = false;
            // Cancels any pending return-to-idle coroutine so it cannot cut the skill short.
            StopAllCoroutines();
            currentState = type_state.SKILL;

            animator.Play("Skill" + index);

            // The fighter stays on the invisible layer during the skill; ReturnIdleAfterUseSkill
            // switches back once the fighter is grounded.
            ChangeToInvisibleLayer();

            // Restarts this skill's cooldown.
            skillStatus[index - 1].UseSkill();

            // A player under an enabled AI also flags that AI, and a player always updates the
            // skill button UI.
            if (currentTypeObject == type_object.PLAYER) {
                if (aiController != null && aiController.enabled) {
                    aiController.isUsingSkill = true;
                }
                SkillControlGroup.instance.UseSkill(index - 1);
            } else if (currentTypeObject == type_object.ENEMY) {
                if (aiController != null) {
                    aiController.isUsingSkill = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs one combo step. With maxTypeAtk 3, the steps play Attack1, Attack2 and Attack3 with
    /// attackDamages[0..2]. After that currentTypeAtk wraps to 0 and an enabled AI is told the
    /// combo finished.
    /// </summary>
    public void Attack() {
        if (IsStun()) {
            return;
        }

        if (IsUsingSkill()) {
            return;
        }

        if (isJumping) {
            return;
        }

        // Attacking cancels a charge first; UnCharge sets IDLE, so the state check below passes.
        if (IsCharging()) {
            UnCharge();
        }

        if (currentState != type_state.ATTACKING) {
            StopAllCoroutines();
            unGetDamageWhileLying = false;
            // Each step refills the combo window so the next step continues the chain.
            currentComboTime = MAX_COMBO_TIME;
            currentState = type_state.ATTACKING;

            currentAtkDamage = attackDamages[currentTypeAtk];

            animator.Play("Attack" + (currentTypeAtk + 1));

            currentTypeAtk++;

            if (currentTypeAtk >= maxTypeAtk) {
                currentTypeAtk = 0;
                if (aiController != null && aiController.enabled) {
                    aiController.ChangeToIdleAfterCombo();
                }
            }
        }
    }

    public void Jump() {
        if (IsStun()) {
            return;
        }

        if (IsCharging()) {
            UnCharge();
        }

        // Only from IDLE or MOVING, and only when not already airborne. The fighter moves to the
        // invisible layer until it lands.
        if (currentState == type_state.IDLE || currentState == type_state.MOVING) {
            StopAllCoroutines();
            unGetDamageWhileLying = false;
            if (!isJumping) {
                isJumping = true;
                rig2d.AddForce(new Vector2(0f, jumpForce));
                animator.Play("Jump");

                LayerCollisionController.ChangeLayer(gameObject, LayerCollisionController.invisibleLayerName);
            }
        }
    }

    public void Charge() {
        if (IsStun()) {
            return;
        }

        if (isJumping) {
            return;
        }

        // Charging starts only from IDLE or MOVING on the ground; while the state is CHARGE,
        // SkillStatus speeds up cooldowns.
        if (currentState == type_state.IDLE || currentState == type_state.MOVING) {
            ChangeToCharge();
        }
    }

    public void UnCharge() {
        if (IsStun()) {
            return;
        }

        if (isJumping) {
            return;
        }

        if (currentState == type_state.CHARGE) {
            // A dead fighter keeps its state instead of returning to idle.
            if (health <= 0f) {
                return;
            }

            unGetDamageWhileLying = false;
            currentState = type_state.IDLE;
            animator.Play("Idle");
        }
    }

    /// <summary>
    /// Works only mid-jump. The body is made Static, which holds it in the air and is left so here.
    /// It is then placed at teleportPoint with x clamped into the arena; a point at x 12 with
    /// maxPointX 10 lands it at x 10, at the point's height.
    /// </summary>
    public void Teleport() {
        if (isJumping) {
            rig2d.bodyType = RigidbodyType2D.Static;
            transform.position = teleportPoint.position;

            float x = 0f;
            if (teleportPoint.position.x > GameController.Instance.maxPointX) {
                x = GameController.Instance.maxPointX;
            } else if (teleportPoint.position.x < GameController.Instance.minPointX) {
                x = GameController.Instance.minPointX;
            } else {
                x = teleportPoint.position.x;
            }

            transform.position = new Vector2(x, transform.position.y);
            animator.Play("Teleport");
        }
    }

    /// <summary>
    /// Refused while stunned or using a skill; any value other than "right" turns left.
    /// </summary>
    public void ChangeDirection(string direction) {
        if (IsStun() || IsUsingSkill()) {
            return;
        }

        if (direction == "right") {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        } else {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }

    /// <summary>
    /// Flips facing through ChangeDirection, so it also does nothing during stun or a skill.
    /// </summary>
    public void SwitchDirection() {
        if (GetIntDirection() == 1) {
            ChangeDirection("left");
        } else {
            ChangeDirection("right");
        }
    }

    /// <summary>
    /// Same turn as ChangeDirection, without the stun and skill checks.
    /// </summary>
    public void ForceChangeDirection(string direction) {
        if (direction == "right") {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        } else {
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
    }

    /// <summary>
    /// Starts moving only from IDLE; a charge is cancelled first, which sets IDLE and lets the move
    /// begin. While airborne the state changes but the jump animation keeps playing.
    /// </summary>
    public void ChangeToMoveRight() {
        if (IsStun()) {
            return;
        }

        if (IsCharging()) {
            UnCharge();
        }

        if (currentState == type_state.IDLE) {
            StopAllCoroutines();
            unGetDamageWhileLying = false;
            ChangeDirection("right");
            currentState = type_state.MOVING;

            if (!isJumping) {
                animator.Play("Move");
            }
        }
    }

    public void ChangeToMoveLeft() {
        if (IsStun()) {
            return;
        }

        if (IsCharging()) {
            UnCharge();
        }

        if (currentState == type_state.IDLE) {
            StopAllCoroutines();
            unGetDamageWhileLying = false;
            ChangeDirection("left");
            currentState = type_state.MOVING;

            if (!isJumping) {
                animator.Play("Move");
            }
        }
    }

    public void ChangeToIdle() {
        // Refused when dead, so a knocked-out fighter keeps its STUN state and Die animation.
        if (health <= 0f) {
            return;
        }

        StopAllCoroutines();
        unGetDamageWhileLying = false;
        currentState = type_state.IDLE;

        if (!isJumping) {
            animator.Play("Idle");
        }
    }

    public void ChangeToCharge() {
        if (health <= 0f) {
            return;
        }

        StopAllCoroutines();
        unGetDamageWhileLying = false;
        currentState = type_state.CHARGE;
        animator.Play("Charge");
    }

    /// <summary>
    /// Landing on Ground ends the jump. A fighter still MOVING resumes the move animation, others
    /// go idle, and a stunned one keeps its state.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.tag == "Ground") {
            if (isJumping) {
                isJumping = false;

                if (currentState != type_state.STUN) {
                    if (currentState != type_state.MOVING) {
                        ChangeToIdle();
                    } else {
                        animator.Play("Move");
                    }
                }
            }

            // Runs on every Ground contact, after isJumping is cleared, so ChangeToNormalLayer is
            // not refused.
            ChangeToNormalLayer();
        }
    }

    void OnCollisionExit2D(Collision2D collision) {
        if (collision.gameObject.tag == "Ground") {}
    }

    /// <summary>
    /// Casts a ray from the box centre along the facing direction for attackLength and hits each
    /// PlayerController of the other type. Same-type ones, including this fighter's own collider,
    /// are skipped. isStrongAtk 0 means a light hit; any other value means a strong one.
    /// </summary>
    public void CastAttack(int isStrongAtk) {
        attackHits = Physics2D.RaycastAll(box2D.bounds.center, (GetIntDirection() == 1) ? Vector2.right : Vector2.left, attackLength);

        foreach (var hit in attackHits) {
            PlayerController target = hit.collider.gameObject.GetComponent<PlayerController>();
            if (target == null) {
                continue;
            }

            if (target.currentTypeObject != currentTypeObject) {
                SpecialEffectsHelper.Instance.GenRandomSkillEffect(hit.collider.gameObject);

                // The target is turned to face the attacker, unless it is stunned or in a skill,
                // so GetShock then pushes it away from the attacker.
                if (GetIntDirection() == 1) {
                    target.ChangeDirection("left");
                } else {
                    target.ChangeDirection("right");
                }

                if (isStrongAtk == 0) {
                    target.GetLightAttack(currentAtkDamage);
                } else {
                    target.GetStrongAttack(currentAtkDamage);
                }
            }
        }
    }

    /// <summary>
    /// Writes health as a fraction of maxHealth to the matching bar; 30 of 120 gives 0.25.
    /// </summary>
    public void UpdateHealthBar() {
        if (currentTypeObject == type_object.ENEMY) {
            EnemyHealthBar.instance.SetValue(health / maxHealth);
        } else {
            PlayerHealthBar.instance.SetValue(health / maxHealth);
        }
    }

    /// <summary>
    /// Started after a light hit. After stunDelay the fighter goes idle and an enabled AI resumes.
    /// </summary>
    public IEnumerator ReturnIdleAfterStun() {
        yield return new WaitForSeconds(stunDelay);
        ChangeToIdle();

        if (aiController != null && aiController.enabled) {
            aiController.AwakeAfterShock();
        }
    }

    /// <summary>
    /// Started after a strong hit. After shockDelay it clears the lying flag so hits land again,
    /// and a living fighter stands up on the normal layer.
    /// </summary>
    public IEnumerator ReturnIdleAfterShock() {
        yield return new WaitForSeconds(shockDelay);
        unGetDamageWhileLying = false;

        if (health > 0) {
            ChangeToIdle();

            ChangeToNormalLayer();

            if (aiController != null && aiController.enabled) {
                aiController.AwakeAfterShock();
            }
        }
    }

    /// <summary>
    /// Sets IDLE at once, which lets a held combo key start the next step in Update. If the state
    /// is not STUN or SKILL after delayTimeAtk, ChangeToIdle plays the idle animation.
    /// </summary>
    public IEnumerator ReturnIdleAfterAttack() {
        currentState = type_state.IDLE;

        yield return new WaitForSeconds(delayTimeAtk);

        if (currentState == type_state.STUN || currentState == type_state.SKILL) {
            
        } else {
            ChangeToIdle();
        }
    }

    /// <summary>
    /// Ends a skill. After delayTimeAfterSkill it clears unShockable, restores the normal layer
    /// when grounded, and goes idle unless the fighter was stunned meanwhile.
    /// </summary>
    public IEnumerator ReturnIdleAfterUseSkill() {
        if (aiController != null && aiController.enabled) {
            aiController.ChangeToIdleAfterSKill();
        }

        yield return new WaitForSeconds(delayTimeAfterSkill);

        unShockable = false;

        if (!isJumping) {
            ChangeToNormalLayer();
        }
        
        if (currentState == type_state.STUN) {
            
        } else {
            ChangeToIdle();
        }
    }

    public void StartEnd() {
        animator.Play("Idle");
    }

    /// <summary>
    /// Returns 1 when facing right (y rotation 0) and -1 otherwise, matching the 0 and 180 degree
    /// turns set by ChangeDirection.
    /// </summary>
    public int GetIntDirection() {
        float y = transform.rotation.eulerAngles.y;
        if (y == 0) {
            return 1;
        }

        return -1;
    }

    public bool IsStun() {
        return currentState == type_state.STUN;
    }

    public bool IsMoving() {
        return currentState == type_state.MOVING;
    }

    public bool IsCharging() {
        return currentState == type_state.CHARGE;
    }

    public bool IsUsingSkill() {
        return currentState == type_state.SKILL;
    }

    /// <summary>
    /// Same ray as CastAttack, but with a length chosen by the caller, returning every hit.
    /// </summary>
    public RaycastHit2D[] CastView(float castLength) {
        return Physics2D.RaycastAll(box2D.bounds.center, (GetIntDirection() == 1) ? Vector2.right : Vector2.left, castLength);
    }

    public void DrawRayView(float castLength) {
        Debug.DrawRay(box2D.bounds.center, ((GetIntDirection() == 1) ? Vector2.right : Vector2.left) * castLength, Color.red);
    }

    /// <summary>
    /// Dead, lying or defending fighters take nothing. A hit during a skill or while unShockable
    /// costs health only, unless it is lethal.
    /// </summary>
    public void GetLightAttack(float damage) {
        if (health <= 0f) {
            return;
        }

        if (unGetDamageWhileLying) {
            return;
        }

        if (isDefend) {
            return;
        }

        health -= damage;

        UpdateHealthBar();

        // With health 3 and damage 5, health drops to -2, so the fighter is knocked down by
        // GetShock and GameOver starts on GameController.
        if (currentState != type_state.SKILL && !unShockable) {
            StopAllCoroutines();
            if (!PlayerSpawner.instance.isTrainingMode && aiController != null && aiController.enabled) {
                aiController.GetDamage();
            }

            currentState = type_state.STUN;

            if (health > 0) {
                // Stops current motion before the Damaged animation; ReturnIdleAfterStun later
                // returns the fighter to idle.
                rig2d.bodyType = RigidbodyType2D.Static;

                rig2d.bodyType = RigidbodyType2D.Dynamic;
                animator.Play("Damaged");
                StartCoroutine(ReturnIdleAfterStun());
            } else {
                GetShock();

                GameController.Instance.StartCoroutine("GameOver");
            }
        } else if (health <= 0) {
            StopAllCoroutines();
            GetShock();
            currentState = type_state.STUN;
            GameController.Instance.StartCoroutine("GameOver");
        }
    }

    /// <summary>
    /// A hit sent as the GetDamage message counts as a light attack.
    /// </summary>
    protected override void GetDamage(float damage) {
        GetLightAttack(damage);
    }

    /// <summary>
    /// Same end as a lethal hit: the fighter is stunned, knocked down, and GameOver is started.
    /// </summary>
    protected override void Die() {
        StopAllCoroutines();
        currentState = type_state.STUN;
        GetShock();
        GameController.Instance.StartCoroutine("GameOver");
    }

    /// <summary>
    /// Unlike a light hit, a non-lethal strong hit knocks the fighter down with GetShock and leaves
    /// it immune until ReturnIdleAfterShock. While unShockable it only loses health.
    /// </summary>
    public void GetStrongAttack(float damage) {
        if (health <= 0f) {
            return;
        }

        if (isDefend) {
            return;
        }

        if (unGetDamageWhileLying) {
            return;
        }

        health -= damage;

        UpdateHealthBar();

        if (health <= 0) {
            StopAllCoroutines();
            currentState = type_state.STUN;
            GetShock();

            GameController.Instance.StartCoroutine("GameOver");
        } else {
            if (!unShockable) {
                StopAllCoroutines();
                currentState = type_state.STUN;
                GetShock();
                if (!PlayerSpawner.instance.isTrainingMode && aiController != null && aiController.enabled) {
                    aiController.GetDamage();
                }

                StartCoroutine(ReturnIdleAfterShock());
            }
        }
    }

    /// <summary>
    /// Same as GetStrongAttack, but the knockback uses the given forces instead of shockXForce and
    /// shockYFoce.
    /// </summary>
    public void GetStrongAttack(float damage, float xForce, float yForce) {
        if (health <= 0f) {
            return;
        }

        if (isDefend) {
            return;
        }

        if (unGetDamageWhileLying) {
            return;
        }

        health -= damage;

        UpdateHealthBar();

        if (health <= 0) {
            StopAllCoroutines();
            currentState = type_state.STUN;
            GetShock(xForce, yForce);

            GameController.Instance.StartCoroutine("GameOver");
        } else {
            if (!unShockable) {
                StopAllCoroutines();
                currentState = type_state.STUN;
                GetShock(xForce, yForce);
                if (!PlayerSpawner.instance.isTrainingMode && aiController != null && aiController.enabled) {
                    aiController.GetDamage();
                }
                StartCoroutine(ReturnIdleAfterShock());
            }
        }
    }

    /// <summary>
    /// Resets Time.timeScale to 1, stops current motion, moves the fighter to the invisible layer,
    /// plays Die and sets the lying flag so further light and strong hits are ignored. The push
    /// points opposite the facing: facing right with shockXForce 200 gives (-200, shockYFoce).
    /// </summary>
    public void GetShock() {
        Time.timeScale = 1f;

        rig2d.bodyType = RigidbodyType2D.Static;
        rig2d.bodyType = RigidbodyType2D.Dynamic;

        ChangeToInvisibleLayer();

        animator.Play("Die");

        unGetDamageWhileLying = true;

        unShockable = false;

        if (GetIntDirection() == 1) {
            rig2d.AddForce(new Vector2(-shockXForce, shockYFoce));
        } else {
            rig2d.AddForce(new Vector2(shockXForce, shockYFoce));
        }
    }

    /// <summary>
    /// Same knockdown, with forces given by the caller.
    /// </summary>
    public void GetShock(float xForce, float yForce) {
        Time.timeScale = 1f;

        rig2d.bodyType = RigidbodyType2D.Static;
        rig2d.bodyType = RigidbodyType2D.Dynamic;

        ChangeToInvisibleLayer();

        animator.Play("Die");

        unGetDamageWhileLying = true;

        unShockable = false;

        if (GetIntDirection() == 1) {
            rig2d.AddForce(new Vector2(-xForce, yForce));
        } else {
            rig2d.AddForce(new Vector2(xForce, yForce));
        }
    }

    /// <summary>
    /// Ignored while unShockable. It cannot kill, since health is floored at 1; 4 minus 10 gives 1.
    /// No coroutine is started, so the fighter stays in STUN until another call changes its state.
    /// </summary>
    public void GetSpecialHit(float damage, float xForce, float yForce) {
        if (unShockable) {
            return;
        }

        StopAllCoroutines();
        health -= damage;

        if (health <= 0f) {
            health = 1;
        }

        unGetDamageWhileLying = false;

        currentState = type_state.STUN;
        animator.Play("Damaged");
        rig2d.AddForce(new Vector2(xForce, yForce));
        if (!PlayerSpawner.instance.isTrainingMode && aiController != null && aiController.enabled) {
            aiController.GetDamage();
        }

        UpdateHealthBar();
    }

    /// <summary>
    /// Same as GetSpecialHit without any push; the STUN state has no timed exit here.
    /// </summary>
    public void GetStunForever(float damage) {
        if (unShockable) {
            return;
        }

        StopAllCoroutines();
        health -= damage;

        if (health <= 0f) {
            health = 1;
        }

        unGetDamageWhileLying = false;

        currentState = type_state.STUN;
        animator.Play("Damaged");
        if (!PlayerSpawner.instance.isTrainingMode && aiController != null && aiController.enabled) {
            aiController.GetDamage();
        }

        UpdateHealthBar();
    }

    public void ChangeToInvisibleLayer() {
        LayerCollisionController.ChangeLayer(gameObject, LayerCollisionController.invisibleLayerName);
    }

    /// <summary>
    /// Refused while airborne; landing calls it again.
    /// </summary>
    public void ChangeToNormalLayer() {
        if (!isJumping) {
            LayerCollisionController.ChangeLayer(gameObject, LayerCollisionController.normalLayerName);
        }
    }

    public bool HasTouchEdgeScreen() {
        // Reads the AI's minX and maxX, so aiController must be set.
        return (transform.position.x <= aiController.minX || transform.position.x >= aiController.maxX);
    }

    /// <summary>
    /// Sets both guards: light and strong hits are ignored, and special hits and stun-forever are
    /// refused.
    /// </summary>
    public void ChangeToBatTu() {
        isDefend = true;
        unShockable = true;
    }

    public void ChangeToNonBatTu() {
        isDefend = false;
        unShockable = false;
    }

    public void ChangeToStaticBody() {
        rig2d.bodyType = RigidbodyType2D.Static;
    }

    public void ChangeToDynamicBody() {
        rig2d.bodyType = RigidbodyType2D.Dynamic;
    }
}
