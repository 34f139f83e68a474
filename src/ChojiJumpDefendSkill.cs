/*
 * Moves the player through a jump-and-fall skill. Start reuses the PlayerController's cached
 * Rigidbody2D, so that controller must already be set up. It also tags the jump hitbox with the
 * player's current type.
 */
using UnityEngine;

public class ChojiJumpDefendSkill : MonoBehaviour
{
    public float xForce;
    public float yForce;
    public float fallForce;
    private Rigidbody2D rig2D;
    private PlayerController playerController;
    public SkillObjectOnePiece jumpBox;
    void Start()
    {
        playerController = GetComponent<PlayerController>();
        rig2D = playerController.rig2d;
        jumpBox.skillType = playerController.currentTypeObject;
    }

    public void JumpDefend()
    {
        rig2D.AddForce(new Vector2(xForce,yForce));
    
    }
    public void FallDown()
    {
        // Switching to Static and back to Dynamic drops the current velocity, so the fall force
        // starts from rest.
        rig2D.bodyType = RigidbodyType2D.Static;
        rig2D.bodyType = RigidbodyType2D.Dynamic;
        rig2D.AddForce(new Vector2(0,fallForce));
    }

}
