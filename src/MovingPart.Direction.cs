/*
 * Moves a marker back and forth between edge triggers and keeps correct true only while it
 * overlaps the target trigger.
 */
using UnityEngine;
using System.Collections;

public partial class MovingPart : MonoBehaviour {
	public float moveSpeed;
	private float lastSpeed;
	public bool correct;
	public float leftX;
	public float rightX;
	public float changeDirectionDelay;

	public void Stop()
	{
		lastSpeed = moveSpeed;
		moveSpeed = 0;
	}



	IEnumerator ChangeDirectionThread()
	{
		// Halts the marker for changeDirectionDelay seconds, then restores the saved speed and
		// reverses it.
		float lastMoveSpeed =moveSpeed;
		moveSpeed =0;
		yield return new WaitForSeconds(changeDirectionDelay);
		moveSpeed = lastMoveSpeed;
		ChangeDirection();
	}
	public void SetSpeed(float speed)
	{
		moveSpeed = speed;
	}
	public void ChangeDirection()
	{
		moveSpeed = -moveSpeed;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		
		// && binds tighter than ||, so the direction flips only when the marker is heading into
		// that edge; e.g. speed 3 on EdgeRight becomes -3.
		if(other.tag=="EdgeRight" && moveSpeed>0 || other.tag=="EdgeLeft"&&moveSpeed<0)
		{
			ChangeDirection();
		}
		if(other.tag== "TargetPart")
		{
			correct = true;
		}
	}
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag=="TargetPart")
		{
			correct = false;
		}
	}
}
