/*
 * Gives a skill object its own OnTriggerEnter2D that damages the first enemy it touches and then,
 * unless it explodes, destroys itself. Unlike the base, the explosion branch still honours
 * isLightSkill and plays the hit sound, and no target is turned.
 */
using UnityEngine;

public class SkillObjectOnepieceOneHit : SkillObjectOnePiece {

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Logs the tag of every collider entered, enemy or not.
        Debug.Log("Chan emey" + other.gameObject.tag);
        if (IsEnemy(other))
        {
            PlayerController playerController = other.gameObject.GetComponent<PlayerController>();
            if (hasExplosionState)
            {

                this.moveSpeedX = 0;
                this.moveSpeedY = 0;
                this.GetComponent<Animator>().Play("Explosion");

            }
            else
            {
                SpecialEffectsHelper.Instance.GenRandomSkillEffect(other.gameObject);
            }
            OnePieceSoundManager.Instance.MakeNormalHitSound();
            // Chosen by isLightSkill in both branches, so an exploding one can deal a strong
            // attack.
            if (isLightSkill)
            {
                playerController.GetLightAttack(damage);
            }
            else
            {
                playerController.GetStrongAttack(damage);
            }
            // An exploding one stays for its Explosion clip, which removes it.
            if (!hasExplosionState)
                Destroy(gameObject);


        }
    }
}
