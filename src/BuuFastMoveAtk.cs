using UnityEngine;
using System.Collections;

/// <summary>
/// Dashes right while isMoving and deals atkDamage to the first collider tagged Enemy on the
/// forward ray.
/// </summary>
public class BuuFastMoveAtk : MonoBehaviour {

	
	public float fastMoveSpeed;
	
	public bool isMoving;
	public float movingSpeed;
	
	public float rayLength;
	
	public float atkDamage;
	
	private RaycastHit2D[] hits;
	
	public Transform rayOrigion;
	
	public float origionalX;
	public float timeBefore;
	
	void Update()
	{
		if (isMoving)
		{	
			// The ray is always cast to the right, whatever way the object faces.
			Debug.DrawRay (rayOrigion.position, Vector2.right * rayLength,Color.red);
			transform.Translate(new Vector2(movingSpeed * Time.deltaTime, 0)); //Di chuyen qua lai
			hits = Physics2D.RaycastAll(rayOrigion.position,Vector2.right,rayLength);
			
			if (hits.Length > 0)
			{
				foreach (RaycastHit2D hit in hits)
				{
					//Neu nhu la he thong Enemy thu se dc Tru mau
					// Only the forward dash hits: the first hit turns it back, so one dash
					// hits once.
					if (hit.collider.tag == "Enemy" && movingSpeed > 0f)
					{
						hit.collider.gameObject.SendMessage("GetDamage",atkDamage);
						EffectHelper.instance.GenExplosionEffect(5,false);
						SoundManager.Instance.HitSound();
						// A negative speed turns the dash into a backward slide after the first
						// hit.
						movingSpeed = -4f;
						StartCoroutine(TeleportToOrigionalPos());
					}
				}
			}
		}
	}
	
	IEnumerator TeleportToOrigionalPos()
	{
		yield return new WaitForSeconds(timeBefore);
	}
	
	/// <summary>
	/// Call from an animation event to start the dash at fastMoveSpeed.
	/// </summary>
	public void EnableFastMove()
	{
		isMoving = true;
		movingSpeed = fastMoveSpeed;
	}
}
