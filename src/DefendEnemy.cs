/*
 * Each hit, with chance percentUseSpecial, takes the halved defend path instead of the base path.
 * A surviving defend shows defend text and animation, and with chance percentCounter switches the
 * game to defend mode. Hits while health is below zero do nothing.
 */
using System;
using UnityEngine;

public class DefendEnemy : EnemyControler {
	
	public float percentUseSpecial;
	public float specialSkillDamage;
	public float percentCounter;

	protected override void GetDamage(float damage)
	{
		if(this.health < 0)
		{
			return;
		}
		
		if(UnityEngine.Random.value < this.percentUseSpecial)
		{
			this.UseSpecial(damage);

		}else{
			base.GetDamage(damage);
		}
	}
	
	public void UseSpecial(float damage)
	{
		// A 40 damage hit removes only 20 health.
		damage /= 2;
		this.health -= damage;
		EnemyHealthBar.instance.SetValue(this.health/ this.maxHealth);
		
		if (this.health > 0)
		{
			if(UnityEngine.Random.value < this.percentCounter)
			{
				GameController.Instance.mode = GameController.MODE_DEF;
			}
			
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_DEFEND );
			animator.Play("Defend");
		} else {
            Die();
		}
	}
	
	public void	DirectlyAttackPlayer()
	{
		EffectHelper.instance.GenExplosionEffect(2, true);
		SoundManager.Instance.ExplosionSound();
	}
}
