/*
 * A sword projectile built on SkillObjectOnePiece, whose movement, ray, damage and facing members
 * it uses. While isMoving is set, Update slides it along its local x axis at moveSpeedX. The first
 * enemy that enters its trigger stops it, takes a light or strong hit depending on isLightSkill,
 * and the sword snaps next to that enemy and plays atkName. CastAttack is a separate ray hit
 * against every PlayerController whose type differs from skillType.
 */
using UnityEngine;

public class OrochimaruSword : SkillObjectOnePiece {
    Animator animator;
    public string atkName;
    public bool isMoving;
    public float atkDamage;
    public float deltaX;
    // Start is called before the first frame update
    void Start () {
        animator = GetComponent<Animator> ();
    }

    // Update is called once per frame
    void Update () {
        if (isMoving) {
            // The movement is in local space, so the sword's rotation decides which way it
            // travels.
            transform.Translate (new Vector2 (moveSpeedX * Time.deltaTime, 0));
        }
    }

    void ChangeToAtk () {
        // ChangeToAtk is called from the trigger handler once the sword has struck.
        animator.Play (atkName);
    }

    public override void CastAttack (int isStrongAtk) {
        hits = Physics2D.RaycastAll (rayOrighinal.position,
            IsFaceRight () ? Vector2.right : Vector2.left, rayLength);
        foreach (var hit in hits) {
            PlayerController playerController = hit.collider.gameObject.GetComponent<PlayerController> ();
            if (playerController == null) {
                continue;
            }
            // skillType stands in for the owner's side here, so matching targets are left alone.
            if (playerController.currentTypeObject != skillType) {
                if (IsFaceRight ()) {
                    playerController.ChangeDirection ("left");
                } else {
                    playerController.ChangeDirection ("right");
                }
                SpecialEffectsHelper.Instance.GenRandomSkillEffect (
                    hit.collider.gameObject
                );
                // A value of 0 gives a light attack and any other value a strong one.
                if (isStrongAtk == 0){                
                    playerController.GetLightAttack (damage);
                }else{
                    playerController.GetStrongAttack (damage);
                }
                OnePieceSoundManager.Instance.MakeSwordSound ();
            }
        }
    }

    private void OnTriggerEnter2D (Collider2D other) {
        // Assumes anything IsEnemy accepts has a PlayerController. Only the first enemy, while
        // the sword still moves, is struck.
        if (IsEnemy (other) && isMoving) {
            // Clearing isMoving first stops the sword and makes any later trigger contact fail the
            // guard.
            isMoving = false;
            OnePieceSoundManager.Instance.MakeNormalHitSound ();
            PlayerController playerController = other.GetComponent<PlayerController> ();
            if (IsFaceRight ()) {
                playerController.ChangeDirection ("left");
            } else {
                playerController.ChangeDirection ("right");
            }
            if (isLightSkill) {
                playerController.GetLightAttack (damage);
            } else {
                playerController.GetStrongAttack (damage);
            }

            SpecialEffectsHelper.Instance.GenRandomSkillEffect (
                other.gameObject
            );

            ChangeToAtk ();

            // Only x is moved, and deltaX is added without regard to facing. With the enemy at x 3
            // and deltaX -1, the sword lands at x 2 at its own height.
            transform.position = new Vector2 (
                other.gameObject.transform.position.x + deltaX,
                transform.position.y
            );

        }
    }
}
