/*
 * When a player-owned skill hits an Enemy, it deals damage, stops horizontal travel by zeroing
 * moveSpeedX and plays its Explosion animation instead of being removed.
 */
using UnityEngine;

public class ExplosionSkill : SkillObject {

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && !isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if(hasExplosionSound)
                SoundManager.Instance.ExplosionSound();

            other.gameObject.SendMessage("GetDamage", damage);

            moveSpeedX = 0;

           GetComponent<Animator>().Play("Explosion");
        }
    }
}
