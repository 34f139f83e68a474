/*
 * While isMoving is set, the object moves along its own x axis at moveSpeed per second and casts a
 * ray in the direction it faces. Each collider on that ray whose PlayerController has a different
 * currentTypeObject gets a random hit effect and a hit sound.
 */
using UnityEngine;

public class SkillFastMoveHelper : MonoBehaviour {
    public bool isMoving;
    public float moveSpeed;
    BoxCollider2D box2D;
    public float rayLength;
    RaycastHit2D[] hits;
    public float damage;
    public Transform rayOrigionl;

    PlayerController playerControler;

    void Start()
    {
        box2D = GetComponent<BoxCollider2D>();
        playerControler = GetComponent<PlayerController>();
    }

    void Update()
    {
        Debug.DrawRay(rayOrigionl.position, (GetIntDirection() == 1 ? Vector2.right : Vector2.left) * rayLength, Color.red);
        if (isMoving)
        {
            // Translate works in local space by default, so a positive moveSpeed carries the
            // object forward whichever way it is facing.
            transform.Translate(new Vector2(moveSpeed * Time.deltaTime, 0));
            hits = Physics2D.RaycastAll(rayOrigionl.position,GetIntDirection() == 1?Vector2.right: Vector2.left , rayLength);
            if (hits.Length != 0)
            {
                foreach (RaycastHit2D hit in hits)
                {
                    // Colliders without a PlayerController are passed over. The effect and sound
                    // repeat on every frame the ray overlaps a target.
                    if (hit.collider.gameObject.GetComponent<PlayerController>() != null && hit.collider.gameObject.GetComponent<PlayerController>().currentTypeObject != playerControler.currentTypeObject)
                    {
                        SpecialEffectsHelper.Instance.GenRandomSkillEffect(hit.collider.gameObject);
                        OnePieceSoundManager.Instance.MakeNormalHitSound();
                    }

                }
            }
        }
    }

    /// <summary>
    /// Returns 1 only when the y rotation is exactly 0; a y of 180, or any other angle, returns -1,
    /// which the ray treats as facing left.
    /// </summary>
    public int GetIntDirection()
    {
        float direction = transform.rotation.eulerAngles.y;
        if (direction == 0)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
}
