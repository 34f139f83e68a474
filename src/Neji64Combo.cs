/*
 * A ray-based multi-hit combo. ChangeToloop casts a ray from rayOrigional in the facing direction
 * and checks whether it passes through any PlayerController of another currentTypeObject. If it
 * does, the character starts looping: it becomes unShockable, plays loopName, and hits every
 * castAtkDelay seconds from Update. FinishThread ends the loop after skillTime. With no enemy in
 * the ray, endName plays at once. CastSkillAttack hits every opposing PlayerController along the
 * ray, not just the first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Neji64Combo : MonoBehaviour {
    public bool isLooping;
    public Transform rayOrigional;
    public float atkDamage;
    public float rayLength;
    public float castAtkDelay;
    float currentTime;
    RaycastHit2D[] hits;
    PlayerController characterController;
    public string loopName;
    public string endName;
    public float skillTime;
    // Start is called before the first frame update
    void Start () {
        characterController = GetComponent<PlayerController> ();

    }

    public void ChangeToloop () {
        //check has enemy in ray.
        bool isHasEnemy = false;
        // GetIntDirection picks the ray direction, so the ray points right only when the yaw is
        // exactly 0.
        hits = Physics2D.RaycastAll (rayOrigional.position,
            GetIntDirection () == 1 ? Vector2.right : Vector2.left, rayLength);
        foreach (var hit in hits) {
            PlayerController playerController = hit.collider.gameObject.GetComponent<PlayerController> ();
            if (playerController == null) {
                continue;
            }
            // Targets are compared by currentTypeObject, so objects of the caster's own type are
            // passed over.
            if (playerController.currentTypeObject != characterController.currentTypeObject) {
                isHasEnemy = true;
            } else {
                Debug.Log ("false");
            }
        }
        if (isHasEnemy) {
            // Starting the timer at castAtkDelay makes the first Update tick exceed the delay, so
            // the first hit lands on the next frame instead of after a full delay.
            currentTime = castAtkDelay;
            isLooping = true;
            characterController.unShockable = true;
            characterController.animator.Play (loopName);
            // With castAtkDelay 0.2 and skillTime 1, the loop deals about five hits before
            // FinishThread stops it.
            StartCoroutine (FinishThread ());
        } else {
            characterController.animator.Play (endName);
        }
    }

    // Update is called once per frame
    void Update () {
        Debug.DrawRay (rayOrigional.position, (GetIntDirection () == 1 ? Vector2.right : Vector2.left) * rayLength, Color.green);
        if (isLooping) {
            currentTime += Time.deltaTime;
            if (currentTime > castAtkDelay) {
                // Passing 0 makes every looped hit a light attack.
                CastSkillAttack (0);
                // Resetting to zero rather than subtracting the delay drops any overshoot, so the
                // gaps between hits can be slightly longer than castAtkDelay.
                currentTime = 0F;
            }
        }
    }

    public void CastSkillAttack (int isStrongAtk) {
        //cast skill
        hits = Physics2D.RaycastAll (rayOrigional.position,
            GetIntDirection () == 1 ? Vector2.right : Vector2.left, rayLength);
        foreach (var hit in hits) {
            PlayerController playerController = hit.collider.gameObject.GetComponent<PlayerController> ();
            if (playerController == null) {
                continue;
            }
            if (playerController.currentTypeObject != characterController.currentTypeObject) {
                SpecialEffectsHelper.Instance.GenRandomSkillEffect (
                    hit.collider.gameObject
                );
                OnePieceSoundManager.Instance.MakeNormalHitSound ();
                if (GetIntDirection () == 1) {
                    playerController.ChangeDirection ("left");
                } else {
                    playerController.ChangeDirection ("right");
                }
                // A value of 0 gives a light attack and any other value a strong one.
                if (isStrongAtk == 0){                
                    playerController.GetLightAttack (atkDamage);
                }else{
                    playerController.GetStrongAttack (atkDamage);
                }
            }
        }
    }

    public IEnumerator FinishThread () {
        yield return new WaitForSeconds (skillTime);
        isLooping = false;
        // unShockable is cleared even when the character is stunned. The end animation is skipped
        // in that case so it does not override the stun.
        characterController.unShockable = false;
        if (!characterController.IsStun ()) {
            characterController.animator.Play (endName);
        }
    }

    public int GetIntDirection () {
        float charactorRotation = transform.rotation.eulerAngles.y;
        // The check is exact equality: yaw 0 means facing right (1), and any other yaw, such as
        // 180, gives -1.
        if (charactorRotation == 0) {
            return 1;
        }
        return -1;
    }
}
