/*
 * A projectile that, on touching its opposing side, spawns an explosion, may play a sound, sends
 * GetDamage and removes itself.
 */
using UnityEngine;

public class MiniSkillObject : SkillObject {

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && !isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if (hasExplosionSound)
                SoundManager.Instance.MakeMiniExplosionSound();

            other.gameObject.SendMessage("GetDamage", damage);
            Remove();
        }

        if (other.tag == "Player" && isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if (hasExplosionSound)
            {
                // When it strikes the player, explosion type 5 plays the hit sound instead of the
                // mini explosion sound.
                if (typeExplosion != 5)
                    SoundManager.Instance.MakeMiniExplosionSound();
                else
                    SoundManager.Instance.HitSound();
            }

            other.gameObject.SendMessage("GetDamage", damage);
            Remove();
        }
    }
}
