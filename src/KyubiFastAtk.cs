/*
 * A forward dash that ends in a single strong hit. ChangeToMove starts the dash once and summons
 * helper object 0. While the dash runs, Update moves the character along its local x axis and
 * probes for the first enemy within atkLength. The dash ends early when an enemy is found, or ends
 * when MAX_TIME_MOVING runs out, and either way atk1AnimationName plays. CastAtkKyubi then lands
 * the hit on whichever enemy is in range at that moment.
 */
using UnityEngine;

public class KyubiFastAtk : MonoBehaviour {
    public float atkDamage;
    public float atkLength;
    public float moveSpeed;
    public bool isMoving;
    PlayerController characterController;
    UtilSkillHelper utilSkillHelper;
    public string atk1AnimationName;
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
        // The dash state lives in isMoving and currentTimeMoving. Every way out of the dash resets
        // both.
        if (isMoving) {
            // A stun cancels the dash without playing the attack animation, and the next dash
            // starts its time from zero.
            if (characterController.IsStun ()) {
                isMoving = false;
                currentTimeMoving = 0;
                return;
            }
            currentTimeMoving += Time.deltaTime;
            // The comparison is strict. With MAX_TIME_MOVING 0.5 and 0.1 s frames, the character
            // moves for about five frames before the attack plays.
            if (currentTimeMoving > MAX_TIME_MOVING) {
                isMoving = false;
                currentTimeMoving = 0;
                characterController.animator.Play (atk1AnimationName);
            } else {
                // Translate works in local space, so a character rotated to face left dashes left
                // with the same positive moveSpeed.
                transform.Translate (new Vector2 (moveSpeed * Time.deltaTime, 0));
                PlayerController player = utilSkillHelper.CastFirstEnemy (atkLength);
                // An enemy in range ends the dash only while not stunned. A stunned character is
                // cleared by the stun check on the next frame.
                if (player != null && !characterController.IsStun ()) {
                    isMoving = false;
                    currentTimeMoving = 0;
                    characterController.animator.Play (atk1AnimationName);
                }
            }
        }
    }

    public void ChangeToMove () {
        // The guard keeps repeated calls during a dash from resetting it or summoning another
        // helper object.
        if (!isMoving) {
            isMoving = true;
            skillHelper.SumonDumbObject (0);
        }
    }
    public void CastAtkKyubi () {
        //cast skill
        PlayerController playerAtk = utilSkillHelper.CastFirstEnemy (atkLength);
        if (playerAtk != null) {
            // The target is turned to face the attacker. Attacker direction 1 makes the target
            // face left.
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
