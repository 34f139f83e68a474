/*
 * A hitbox that damages its opposing side on every trigger contact without removing itself. It
 * also destroys any object tagged Skill that enters it, with a sound and an explosion at that
 * object.
 */
using UnityEngine;

public class SkillObjectDontDestroy : MonoBehaviour {

    public float damage;

    public bool isSkillOfEnemy;
    public int typeExplosion;


    public bool hasExplosionSound = true;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && !isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if (hasExplosionSound)
                SoundManager.Instance.ExplosionSound();

            other.gameObject.SendMessage("GetDamage", damage);
        }
        else if (other.tag == "Player" && isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);

            if (hasExplosionSound)
            {
                if (typeExplosion != 5)
                    SoundManager.Instance.ExplosionSound();
                else
                    SoundManager.Instance.HitSound();
            }

            other.gameObject.SendMessage("GetDamage", damage);
        }
        else if (other.tag == "Skill")
        {
            Destroy(other.gameObject);
            SoundManager.Instance.ExplosionSound();

            // The transform is read after Destroy in the same frame. Unity defers destruction
            // until the end of the frame, so the object's position is still available.
            EffectHelper.instance.GenExplosionEffect(typeExplosion, other.gameObject.transform);
        }
    }
}
