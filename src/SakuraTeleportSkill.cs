/*
 * Teleports the character just in front of the first opposing character in its view, or as far
 * ahead as range and arena bounds allow. Teleport plays a sound, computes the target with
 * CastToGetTeleportPoint, moves there and then freezes the rigidbody as static.
 * ChangeToDynamicBody returns it to normal physics.
 */
using System.Collections;
using UnityEngine;

public class SakuraTeleportSkill : MonoBehaviour {
    public PlayerController playerController;
    public Vector2 teleportTargetPoin;
    public float maxTeleportPoint;
    public Transform rayCastOrigional;
    private PlayerController enemy;
    public float deltaXBeforeEnemy;
    public float teleportPointY;
    public float delayToFinish;
   
    public void Teleport() {
        
        OnePieceSoundManager.Instance.MakeFlySound();
        CastToGetTeleportPoint();
        this.transform.position = teleportTargetPoin;
        playerController.isJumping = true;
		// A static body is not moved by the physics simulation, so the character holds at
		// teleportPointY instead of falling.
		this.ChangeToStaticBody();
      
    }

    private void CastToGetTeleportPoint() {
        enemy = null;
        RaycastHit2D[] rays = playerController.CastView(this.maxTeleportPoint);
        float xTeleport;
        for (int i = 0; i < rays.Length; i++) {
            PlayerController tempEnemy = rays[i].collider.gameObject.GetComponent<PlayerController>();

            if (tempEnemy == null) {
                continue;
            }

            // Hits with the same currentTypeObject as the caster are skipped, so the target is the
            // first opposing character in the ray array.
            if (tempEnemy.currentTypeObject != playerController.currentTypeObject) {
                if (playerController.GetIntDirection() == 1) {
                    xTeleport = tempEnemy.transform.position.x - this.deltaXBeforeEnemy;
                } else {
                    xTeleport = tempEnemy.transform.position.x + this.deltaXBeforeEnemy;
                }
                teleportTargetPoin = new Vector2(xTeleport, teleportPointY);
                return;
            }
        }
        
        
        // With no target, the character moves maxTeleportPoint ahead, capped at the bound, then
        // steps back by deltaXBeforeEnemy. For example, facing right from x 2 with range 5, bound
        // 6 and delta 1 gives min(7, 6) − 1 = 5.
        if (playerController.GetIntDirection() == 1) {
            xTeleport = this.transform.position.x + maxTeleportPoint > GameController.Instance.maxPointX ? GameController.Instance.maxPointX : this.transform.position.x + maxTeleportPoint;
            xTeleport -= deltaXBeforeEnemy;
        } else {
            xTeleport = this.transform.position.x - maxTeleportPoint < GameController.Instance.minPointX ? GameController.Instance.minPointX : this.transform.position.x - maxTeleportPoint;
            xTeleport += deltaXBeforeEnemy;
        }
        
        // The position is clamped again because the delta offset is applied after the first cap
        // and can push it past a bound.
        if (xTeleport > GameController.Instance.maxPointX) {
            xTeleport = GameController.Instance.maxPointX;
        } else if (xTeleport < GameController.Instance.minPointX) {
            xTeleport = GameController.Instance.minPointX;
        }
        
        teleportTargetPoin = new Vector2(xTeleport, this.teleportPointY);
        return;

    }
    
    public IEnumerator FinishThread() {
        yield return new WaitForSeconds(this.delayToFinish);
        this.ChangeToStaticBody();
        
    }
    
    public void ChangeToStaticBody() {
        this.playerController.rig2d.bodyType = RigidbodyType2D.Static;
    }
    
    public void ChangeToDynamicBody() {
        this.playerController.rig2d.bodyType = RigidbodyType2D.Dynamic;
    }
}
