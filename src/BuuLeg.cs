/*
 * Applies damage through its own trigger handler on each contact with the opposing side and is
 * never removed there. Its empty Update is the one Unity calls instead of MoveAbleObject's, so the
 * speed fields do not move it.
 */
using UnityEngine;

public class BuuLeg : SkillObject {

    public float deltaXMove;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Shifts by a fixed deltaXMove in world X on each call, not scaled by time or by
    /// GetIntDirection.
    /// </summary>
    public void Move()
    {
        Vector2 pos = transform.position;
        pos.x += deltaXMove;
        transform.position = pos;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy" && !isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
            SoundManager.Instance.HitSound();

            other.gameObject.SendMessage("GetDamage", damage);
        }

        if (other.tag == "Player" && isSkillOfEnemy)
        {
            EffectHelper.instance.GenExplosionEffect(typeExplosion, isSkillOfEnemy);
            SoundManager.Instance.HitSound();

            other.gameObject.SendMessage("GetDamage", damage);
        }
    }
}
