/*
 * A multi-step finisher driven by separate public calls that share the enemy field. Teleport moves
 * the character to a point found within maxTeleportRange and makes it unShockable and invisible.
 * CastFirstKick stores the first enemy in atkLength. If the hit lands, FinishThread freezes both
 * bodies after delayToFinish. ChangeToFinishAnimation puts the character just under the enemy and
 * starts a fall. On reaching minPosY, Update spawns the ground effect, which also drops and hits
 * the enemy, and then JumpOut restores physics. ChangeToFinishAnimation, TeleportFinish, GenEnemy
 * and FinishThread read enemy, so they need a kick that found a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockleeLienHoa : MonoBehaviour {
    PlayerController playerController;
    PlayerController enemy;
    Vector2 teleportTargetPoin;
    public string tempAnimationName;
    public string finishAnimationName;
    public string jumpOutName;
    public float maxTeleportRange;
    public float atkLength;
    public float firstKickForce;
    public float firstKickDamage;
    public float finishDamage;
    public float delayToFinish;
    UtilSkillHelper skillHelper;
    public float delayToChangeToNormalLayer;
    public float fallingDownSpeed;
    public bool isFallingDown;
    public float minPosY;
    public float jumpOutXForce;
    public float jumpOutYForce;

    public GameObject groundEffect;
    public Transform groundEffectTransform;
    // Start is called before the first frame update
    void Start () {
        skillHelper = GetComponent<UtilSkillHelper> ();
        playerController = GetComponent<PlayerController> ();
    }

    // Update is called once per frame
    void Update () {
        // Test keys for the finisher's steps: only in test skill mode, once a kick has connected.
        if (PlayerSpawner.instance.isTestSkillMode && enemy != null && Input.GetKeyDown (KeyCode.T)) {
            ChangeToFinishAnimation ();
        }
        if (PlayerSpawner.instance.isTestSkillMode && enemy != null && Input.GetKeyDown (KeyCode.P)) {
            GenGroundEffect ();
        }
        if (isFallingDown) {

            // The next height is computed before moving so the fall can be clamped. With y -1.95,
            // speed 5 and a 0.02 s frame, posBottom is -2.05; a minPosY of -2 snaps the character
            // to -2 and lands it.
            float posBottom = transform.position.y - fallingDownSpeed * Time.deltaTime;
            if (posBottom <= minPosY) {
                transform.position = new Vector2 (transform.position.x, minPosY);
                GenGroundEffect ();
                JumpOut ();
                isFallingDown = false;
            } else {
                transform.position = new Vector2 (transform.position.x, posBottom);
            }
        }
    }

    public void Teleport () {
        teleportTargetPoin = skillHelper.CastToGetTeleportPoint (maxTeleportRange);
        transform.position = teleportTargetPoin;
        playerController.unShockable = true;
        playerController.ChangeToInvisibleLayer ();

    }
    public void JumpOut () {
        isFallingDown = false;
        // Physics and collisions come back here, undoing the Static body that FinishThread set.
        playerController.rig2d.bodyType = RigidbodyType2D.Dynamic;
        playerController.box2D.isTrigger = false;
        playerController.animator.Play (jumpOutName);
        playerController.rig2d.AddForce (
            new Vector2 (
                (playerController.GetIntDirection () == 1)?-jumpOutXForce:jumpOutXForce,
                jumpOutYForce)
        );
    }
    public void GenGroundEffect () {

        GameObject.Instantiate (groundEffect, groundEffectTransform.position, groundEffectTransform.rotation);
        OnePieceSoundManager.Instance.MakeBombSound ();
        // Spawning the effect also drops and hits the enemy, so this step needs the enemy from the
        // first kick.
        GenEnemy ();
    }

    public void CastFirstKick () {
        // enemy is overwritten on every kick, including with null when nothing is in range.
        enemy = skillHelper.CastFirstEnemy (atkLength);
        if (enemy != null) {
            if (!enemy.unShockable) {
                OnePieceSoundManager.Instance.MakeNormalHitSound ();
                // Only a shockable enemy enters the finisher. An unShockable one just loses
                // firstKickDamage from its health directly, with no hit reaction.
                enemy.GetSpecialHit (firstKickDamage, 0, firstKickForce);
                StartCoroutine (FinishThread ());
            } else {
                enemy.health = enemy.health - firstKickDamage;
                // StartCoroutine with a string looks up the method by name on PlayerController, so
                // renaming ReturnIdleAfterUseSkill would stop this without a compile error.
                playerController.StartCoroutine ("ReturnIdleAfterUseSkill");
            }
        } else {
            playerController.StartCoroutine ("ReturnIdleAfterUseSkill");
        }
    }

    public IEnumerator FinishThread () {
        yield return new WaitForSeconds (delayToFinish);
        // If the attacker died during the delay, neither body is frozen and the temp animation is
        // skipped.
        if (playerController.health > 0) {
            enemy.rig2d.bodyType = RigidbodyType2D.Static;
            playerController.animator.Play (tempAnimationName);
            playerController.rig2d.bodyType = RigidbodyType2D.Static;
        }
    }

    public void TeleportFinish () {
        transform.position = new Vector2 (transform.position.x,
            enemy.transform.position.y - 0.2F
        );
    }

    public void ChangeToFinishAnimation () {
        TeleportFinish ();
        playerController.animator.Play (finishAnimationName);
        enemy.rig2d.bodyType = RigidbodyType2D.Static;
        // Setting isFallingDown hands control to Update, which lowers the character until minPosY.
        isFallingDown = true;
    }

    public void GenEnemy () {
        enemy.rig2d.bodyType = RigidbodyType2D.Dynamic;
        enemy.transform.position = groundEffectTransform.position;
        if(playerController.GetIntDirection() == 1){
            enemy.ForceChangeDirection("left");
        }else{
            enemy.ForceChangeDirection("right");
        }
        // Health at or below zero is raised to 1 before the finishing strong attack is applied.
        if(enemy.health <= 0){
            enemy.health = 1;
        }
        enemy.GetStrongAttack(finishDamage);
    }

    public IEnumerator TeleportBackThread () {
        // This waits half of delayToFinish and then returns the body to Dynamic.
        yield return new WaitForSeconds (delayToFinish / 2);
        playerController.rig2d.bodyType = RigidbodyType2D.Dynamic;
    }

    public IEnumerator ChangeToNormalLayerThread () {
        yield return new WaitForSeconds (delayToChangeToNormalLayer);
        // This restores the normal layer after delayToChangeToNormalLayer, reversing the invisible
        // layer set by Teleport.
        playerController.ChangeToNormalLayer ();
    }

}
