using UnityEngine;

public class SkillObjectStrike : SkillObjectOnePiecePushBack {
	
	/// <summary>
	/// Any non-zero isStrongAtk counts as strong; zero deals a light hit and skips the rest of the
	/// loop body for that hit.
	/// </summary>
	public void CastAttackStrike(int isStrongAtk)
	{
		// RaycastAll returns every collider on the ray, so one strike can hit
		// several enemies.
		hits = Physics2D.RaycastAll(rayOrighinal.position,IsFaceRight () ? Vector2.right : Vector2.left,rayLength);
		foreach (RaycastHit2D hit in hits)
		{
			if (IsEnemy(hit.collider))
			{
				PlayerController enemy = hit.collider.gameObject.GetComponent<PlayerController>();
				SpecialEffectsHelper.Instance.GenRandomSkillEffect(hit.collider.gameObject);
				if (isStrongAtk == 0)
				{
					enemy.GetLightAttack(damage);
					continue;
				}
				enemy.GetStrongAttack(damage);
			}
		}
	}
}
