/*
 * Base projectile that moves through MoveAbleObject. On meeting its opposing side (Enemy for
 * player skills, Player for enemy skills) it shows an explosion, may play a sound and removes
 * itself. This handler sends no damage, and the object is also removed when no camera renders it.
 */
using UnityEngine;

public class SkillObject : MoveAbleObject {

    public float damage;

    public bool isSkillOfEnemy;
    public int typeExplosion;


    public bool hasExplosionSound = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && !isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if(hasExplosionSound)
                SoundManager.Instance.ExplosionSound();

            Remove();
        }
        else if (other.tag == "Player" && isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if (hasExplosionSound)
            {
                // Explosion type 5 plays the hit sound instead of the explosion sound when hitting
                // the player.
                if(typeExplosion != 5)
                    SoundManager.Instance.ExplosionSound();
                else
                    SoundManager.Instance.HitSound();
            }

            Remove();
        }
    }

    void OnBecameInvisible()
    {
        Remove();
    }



}
