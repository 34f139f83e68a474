/*
 * Clone projectile that moves forward until timeAlive runs out and hits PlayerControllers on its
 * forward ray whose currentTypeObject differs from skillType. A hit spawns an effect, turns the
 * victim to face the clone, applies a light or strong attack according to isLightSkill, and sets
 * hasAttack, which ends movement and hits from the next frame on. RemoveThread then stops movement
 * and plays the disappear state, and RemoveObj destroys the object.
 */
using UnityEngine;
using System.Collections;

public class NarutoClone : SkillObjectOnePiece {

    public float timeAlive;

    public string dissappearStateName;

    private Animator animator;

    private bool hasAttack;
    public bool isMoving = true;




    void Start()
    {
        animator = GetComponent<Animator>();

        StartCoroutine(RemoveThread());
    }

    public IEnumerator RemoveThread()
    {
        yield return new WaitForSeconds(timeAlive);
        // Stopping movement here also ends ray checks, because both depend on isMoving.
        isMoving = false;
        animator.Play(dissappearStateName);
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(rayOrighinal.position, ((GetIntDirection() == 1) ? Vector2.right : Vector2.left) * rayLength, Color.red);
        if (isMoving && !hasAttack)
        { 

            // Translate works in local space, so with a y rotation of 180 a positive moveSpeedX
            // moves the clone left, matching GetIntDirection.
            transform.Translate(new Vector2(moveSpeedX * Time.deltaTime, 0));
            hits = Physics2D.RaycastAll(rayOrighinal.position, (GetIntDirection() == 1) ? Vector2.right : Vector2.left, rayLength);
            // The loop does not break, so every qualifying target on the ray is hit in the frame
            // of the first hit.
            foreach (RaycastHit2D hit in hits)
            {
                PlayerController enemy = hit.collider.gameObject.GetComponent<PlayerController>();
                if (enemy == null)
                    continue;

                if (enemy.currentTypeObject != skillType)
                {
                    SpecialEffectsHelper.Instance.GenRandomSkillEffect(hit.collider.gameObject);
                    OnePieceSoundManager.Instance.MakeNormalHitSound();
                    // The victim turns toward the clone: a clone moving right makes it face left.
                    if (GetIntDirection() == 1)
                        enemy.ChangeDirection("left");
                    else
                        enemy.ChangeDirection("right");

                    if (isLightSkill)
                        enemy.GetLightAttack(damage);
                    else
                        enemy.GetStrongAttack(damage);
                    hasAttack = true;

                }
                    
            }
        }
    }

    public void RemoveObj()
    {
        Destroy(this.gameObject);
    }

    public int GetIntDirection()
    {
        // Only an exact y of 0 gives 1. A y of 180 gives -1.
        float yRotation = this.transform.rotation.eulerAngles.y;
        if (yRotation == 0)
            return 1;
        else
            return -1;


    }

  



    void OnTriggerEnter2D(Collider2D other)
    {

    }


}
