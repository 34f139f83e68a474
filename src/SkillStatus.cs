/*
 * Tracks one skill's cooldown. It counts down from MAX_COOLDOWN each frame, fastChargeSpeed times
 * faster while the owning PlayerController charges, and at zero sets canUseSkill, which
 * PlayerController.UseSkill checks before calling UseSkill to restart it.
 */
using UnityEngine;

public class SkillStatus : MonoBehaviour {
    public int indexSkill;

    public float MAX_COOLDOWN;

    public float cooldown;

    public PlayerController playerController;

    public bool canUseSkill;

    public float fastChargeSpeed;

    // Use this for initialization
    void Start() {
        cooldown = MAX_COOLDOWN;
        playerController = gameObject.GetComponentInParent<PlayerController>();

        AIInfo info = AiInfoContainer.Load("monstercollection").aiInfo;

        if (PlayerSpawner.instance.isTrainingMode) {
            // Training mode makes charging five times faster.
            fastChargeSpeed *= 5f;
        }
    }

    // Update is called once per frame
    void Update() {
        if (cooldown >= 0f) {
            if (playerController.IsCharging()) {
                // With fastChargeSpeed 3 and a 0.02 s frame, this takes 0.06 off.
                cooldown -= Time.deltaTime * fastChargeSpeed;
            } else {
                cooldown -= Time.deltaTime;
            }

            if (cooldown <= 0f) {
                cooldown = 0f;
            }

            if (cooldown <= 0f) {
                canUseSkill = true;
            }

            if (playerController.currentTypeObject == PlayerController.type_object.PLAYER) {
                // Reports the remaining fraction to the player's skill button.
                SkillControlGroup.instance.UpdateSkillBtnStatus(indexSkill - 1, cooldown / MAX_COOLDOWN);
            }
        }
    }

    public void UseSkill() {
        canUseSkill = false;
        cooldown = MAX_COOLDOWN;
    }
}
