/*
 * Trigger detector that makes the linked TeleportEnemy teleport when a player skill object enters.
 * Further triggers are then ignored until Update counts cooldown down from MAX_COOLDOWN to below
 * zero.
 */
using UnityEngine;

public class DetectorScript : MonoBehaviour {
	
	public TeleportEnemy enemy;
	public bool hasTeleport = false;
	public float cooldown;
	public float MAX_COOLDOWN = 3;
	
	void Update () {
		if(this.hasTeleport)
		{
			this.cooldown -= Time.deltaTime;
			if(cooldown < 0)
			{
				this.hasTeleport = false;
			}
		}
	}
	
	void  OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag == "Skill" && !other.GetComponent<SkillObject>().isSkillOfEnemy && ! hasTeleport)
		{
			this.cooldown = this.MAX_COOLDOWN;
			this.enemy.Teleport();
			this.hasTeleport = true;
		}
	}
}
