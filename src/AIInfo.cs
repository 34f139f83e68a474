/*
 * Plain record of AI tuning values (view length, delays, distances, jump and skill percentages, x
 * limits and speeds). Its fields are public so that AiInfoContainer's XML serializer can read and
 * write them.
 */
using UnityEngine;
public class AIInfo {

    public float atkViewLength;
    public float idleCooldown;
    public float delaySwitchDirectionAttack;
    public float delayChangeBehaviourAfterRunaway;
    public float delaySwitchDirectionSkill;
    public int maxTimeChangeDirection;
    public float dangerDistance;
    public float percentJump;
    public float minX;
    public float maxX;
    public float jumpbackDistance;
    public float percentUseSKillIfAvailable;
    public float minDangerDistance;
    public float maxDangerDistance;
    public float chargeSpeed;
    public float enemyChargeSpeed;
}
