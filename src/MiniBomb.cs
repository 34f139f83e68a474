/*
 * Small bomb that flies forward briefly, holds idle, then homes on a point just above the player
 * and explodes when it touches an Enemy. Start picks a random flight time and tilt and fixes the
 * target. AutoStopThread runs the phases by setting hasStop and then isMoving, which Update reads.
 * Every wait is multiplied by the timescale field.
 */
using UnityEngine;
using System.Collections;

public class MiniBomb : SkillObject {
	
	public float moveSpeed;
	
	public bool hasStop;
	
	public float timeMove;
	public float timeExplosion;
	
	public bool hasExplosion;
	public bool isMoving;
	
	private Vector2 targetPoint;
	
	public float deltaYPosition;
	
	public bool hasTarget;

    public float timescale;
	
	void Start()
	{
		int yAngle;
		// rotation.y is a quaternion component, not an angle, so any nonzero value counts as
		// flipped and becomes 180.
		if (transform.rotation.y == 0)
			yAngle = 0;
		else
			yAngle = 180;
		
		timeMove = Random.Range(0.05f,0.25f);
		
		// With ints the maximum is excluded, so the tilt is -15 to 39 degrees.
		int tilt = Random.Range(-15,40);
		
		transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.x, yAngle, tilt));
		
		//Tu dong cho stop sau X s de tao animation
		StartCoroutine(AutoStopThread());
		
		//Tao diem yeu cau di den
		targetPoint = new Vector2(PlayerController.instance.transform.position.x,PlayerController.instance.transform.position.y + deltaYPosition);
	}
	
	void Update () {
		if (!hasStop)
		{
			// Dividing by the timescale field speeds this up: with timescale 0.5 the bomb covers
			// twice the distance per scaled second.
			transform.Translate(new Vector2(moveSpeed * Time.deltaTime/timescale, 0));
		}
		
		if (isMoving)
		{
			// MoveTowards never overshoots, so the distance reaches exactly 0 and the homing step
			// stops there.
			if (Vector2.Distance(transform.position, targetPoint) > 0)
				transform.position = Vector2.MoveTowards(transform.position,targetPoint, moveSpeed * Time.deltaTime/Time.timeScale);	
		}
	}
	
	void OnTriggerEnter2D (Collider2D  other)
	{
		if (other.tag == "Enemy")
		{
			GetComponent<Animator>().Play("Explosion");
			other.gameObject.SendMessage("GetDamage",damage);
			SoundManager.Instance.MakeMiniExplosionSound();
		}
	}
	
	IEnumerator AutoStopThread()
	{
		// With timescale 0.5, a timeMove of 0.2 waits 0.1 scaled seconds before the bomb stops and
		// idles.
		yield return new WaitForSeconds(timeMove * timescale);
		hasStop = true;
		GetComponent<Animator>().Play("Idle");
		yield return new WaitForSeconds(timeExplosion * timescale);
		isMoving = true;
	}
}
