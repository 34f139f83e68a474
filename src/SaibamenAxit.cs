/*
 * An enemy projectile pushed once by a physics force at Start. On touching anything tagged Player
 * it spawns an effect, plays its sound, sends GetDamage and removes itself.
 */
using UnityEngine;

public class SaibamenAxit : SkillObject {

    public float xForce;
    public float yForce;

	// Use this for initialization
	void Start () {
        GetComponent<Rigidbody2D>().AddForce(new Vector2(xForce, yForce));
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
        
            SoundManager.Instance.MakeAxit();
            other.gameObject.SendMessage("GetDamage", damage);
           

            Remove();
        }
    }
}
