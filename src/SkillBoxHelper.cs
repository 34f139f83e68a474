/*
 * Skill hitbox that copies its skill type from the linked PlayerController, at start and again
 * before each strong attack.
 */
using UnityEngine;

public class SkillBoxHelper : SkillObjectOnePiece {
    public PlayerController characterController;
    void Start () {
        skillType = characterController.currentTypeObject;
    }

    public void CastStrongSkillAtk()
    {
        // Re-read on each cast because the controller's current type may change after Start.
        skillType = characterController.currentTypeObject;
        CastAttack (1);
    }

    private void OnTriggerStay2D(Collider2D other) {
        if(isCastingAttack)
        {
            Debug.Log("Stay");
        }
    }
}
