/*
 * A forward dash that ends in a single strong hit. ChangeToMove starts the dash and summons helper
 * object 0 through SkillHelper. While isMoving is set, Update moves the character along its local
 * x axis and checks for the first enemy within atkLength. The dash stops on finding one, or when
 * MAX_TIME_MOVING is exceeded, and then plays atk1AnimationName. CastAtk1 applies the hit with
 * knockback forces to whatever enemy is in range when it runs.
 */
using UnityEngine;

public class RockleeFastAtkSkill : MonoBehaviour {
    public float atkDamage;
    public float atkLength;
    public float moveSpeed;
    public bool isMoving;
    PlayerController characterController;
    UtilSkillHelper utilSkillHelper;
    public string atk1AnimationName;
    public string atk2AnimationName;
    public float MAX_TIME_MOVING;
    public float currentTimeMoving;
    public float hitXForce;
    public float hitYForce;
    SkillHelper skillHelper;

    // Start is called before the first frame update
    void Start () {
        characterController = GetComponent<PlayerController> ();
        utilSkillHelper = GetComponent<UtilSkillHelper> ();
        skillHelper = GetComponent<SkillHelper> ();
    }

    // Update is called once per frame
    void Update () {
        if (isMoving) {
            // A stun aborts the dash without the attack animation, and the timer is reset so the
            // next dash gets its full time.
            if (characterController.IsStun ()) {
                isMoving = false;
                currentTimeMoving = 0;
                return;
            }
            currentTimeMoving += Time.deltaTime;
            // The comparison is strict. With MAX_TIME_MOVING 0.3 and 0.1 s frames, the character
            // keeps moving for roughly three frames.
            if (currentTimeMoving > MAX_TIME_MOVING) {
                isMoving = false;
                currentTimeMoving = 0;
                characterController.animator.Play (atk1AnimationName);
            } else {
                transform.Translate (new Vector2 (moveSpeed * Time.deltaTime, 0));
                PlayerController player = utilSkillHelper.CastFirstEnemy (atkLength);
                // An enemy in range ends the dash only while not stunned. A stun is otherwise
                // caught at the top of the next frame.
                if (player != null && !characterController.IsStun ()) {
                    isMoving = false;
                    currentTimeMoving = 0;
                    characterController.animator.Play (atk1AnimationName);
                }
            }
        }
    }

    public void ChangeToMove () {
        // The guard stops repeated calls from restarting the dash or summoning a second helper
        // object.
        if (!isMoving) {
            isMoving = true;
            skillHelper.SumonDumbObject (0);
        }
    }
    public void CastAtk1 () {
        //cast skill
        PlayerController playerAtk = utilSkillHelper.CastFirstEnemy (atkLength);
        if (playerAtk != null) {
            // The target is turned to face the attacker. Direction 1 makes it face left.
            if (characterController.GetIntDirection () == 1) {
                playerAtk.ChangeDirection ("left");
            } else {
                playerAtk.ChangeDirection ("right");
            }
            SpecialEffectsHelper.Instance.GenRandomSkillEffect (
                playerAtk.gameObject
            );
            OnePieceSoundManager.Instance.MakeDapSound ();
            playerAtk.GetStrongAttack (atkDamage, hitXForce, hitYForce);
        }
    }
}
