/*
 * A single ray strike. CastHoiThienAttack casts a ray of rayLength from rayOrigional in the facing
 * direction and hits every PlayerController of another currentTypeObject along it. Each target is
 * turned to face the caster, gets an effect and a hit sound, and takes a light or strong attack.
 * Update only draws the ray in green for the Scene view.
 */
using UnityEngine;

public class NejiHoiThien : MonoBehaviour {
    public Transform rayOrigional;
    public float atkDamage;
    public float rayLength;
    RaycastHit2D[] hits;
    PlayerController characterController;
    // Start is called before the first frame update
    void Start () {
        characterController = GetComponent<PlayerController> ();

    }

    // Update is called once per frame
    void Update () {
        Debug.DrawRay (rayOrigional.position, (GetIntDirection () == 1 ? Vector2.right : Vector2.left) * rayLength, Color.green);
    }

    public void CastHoiThienAttack (int isStrongAtk) {
        //cast skill
        hits = Physics2D.RaycastAll (rayOrigional.position,
            GetIntDirection () == 1 ? Vector2.right : Vector2.left, rayLength);
        foreach (var hit in hits) {
            PlayerController playerController = hit.collider.gameObject.GetComponent<PlayerController> ();
            if (playerController == null) {
                continue;
            }
            // Objects sharing the caster's currentTypeObject are skipped.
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
                // The int flag selects the hit type: 0 gives a light attack and any other value a
                // strong one.
                if (isStrongAtk == 0){                
                    playerController.GetLightAttack (atkDamage);
                }else{
                    playerController.GetStrongAttack (atkDamage);
                }
            }
        }
    }

    public int GetIntDirection () {
        float charactorRotation = transform.rotation.eulerAngles.y;
        // Only a yaw of exactly 0 counts as facing right. Any other rotation casts the ray to the
        // left.
        if (charactorRotation == 0) {
            return 1;
        }
        return -1;
    }
}
