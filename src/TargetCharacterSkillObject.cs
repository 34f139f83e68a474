/*
 * Projectile that homes at moveSpeed on the spawned enemy, aiming deltaYTarget above it, and
 * explodes once it is within deltaX. The target transform is read every frame, so the projectile
 * follows a moving enemy.
 */
using UnityEngine;

public class TargetCharacterSkillObject : SkillObjectOnePiece {
	
	//Skill nay se di chuyển về phía vị trí nhân vật đối phương
	public float moveSpeed;
	
	public float deltaX;
	
	private Transform targetTransform;
	
	public string explosionName;
	public float deltaYTarget;
    public bool isMoving = true;

	void Start()
	{
		// Caches the enemy's transform once, while its position is read fresh each frame.
		targetTransform = PlayerSpawner.instance.enemyController.transform;
	}
	
	void Update()
	{
		Debug.Log(Vector2.Distance (new Vector2(transform.position.x, transform.position.y), 
														new Vector2(targetTransform.position.x, targetTransform.position.y)));
		

		// With deltaX 0.5 it stops once 0.5 or less from the aim point. After isMoving turns false
		// nothing here sets it back, so the else branch replays the explosion every frame.
		if (Vector2.Distance (new Vector2(transform.position.x, transform.position.y), 
														new Vector2(targetTransform.position.x, targetTransform.position.y + deltaYTarget)) > deltaX && isMoving)
		{
			transform.position = Vector2.MoveTowards (new Vector2(transform.position.x, transform.position.y), 
														new Vector2(targetTransform.position.x, targetTransform.position.y + deltaYTarget), 
												  		moveSpeed * Time.deltaTime);
		}
		else
		{
            isMoving = false;
			GetComponent<Animator>().Play(explosionName);
		}
	}

    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
