/*
 * Runs a mirror skill object that throws projectiles. ChangeToLoop checks for an opposing fighter
 * along a ray. If one is found, it spawns spawnObject every spawnCooldown seconds at rotating
 * spawn points for timeAlive seconds, waits delayToDissappear, then plays the end animation.
 * Without a target, the end animation plays at once. Each projectile inherits this object's
 * skillType, and PlayerAppear moves the fighter of that side to playerAppearTransform.
 */
using UnityEngine;
using System.Collections;

public class IceMirror : MonoBehaviour {


	public float timeAlive;
	public float currentTimeSpawn;
	public float spawnCooldown;
	Animator animator;

	public string loopName;
	public string endName;

	public bool isLooping;

	public Transform[] spawnPoints;
	public Transform playerAppearTransform;
	public GameObject spawnObject;


	int currentIndexSpawn;
	public Transform rayOrigional;
	public float rayLength;
	public float delayToDissappear;
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isLooping)
		{
			currentTimeSpawn += Time.deltaTime;
			if(currentTimeSpawn >= spawnCooldown)
			{
				SpawnHaku();
				currentTimeSpawn = 0f;
			}
		}

	}

	public void ChangeToLoop()
	{
		if(CastFirstEnemy(rayLength)!=null)
		{
			// Starting the timer at the cooldown makes the first throw happen on the next Update.
			currentTimeSpawn = spawnCooldown;
			isLooping=true;
			StartCoroutine(FinishThread());
		}
		else
		{
			animator.Play(endName);
		}
	}
	
	public PlayerController CastFirstEnemy(float viewLength)
	{
		PlayerController enemy = null;
		RaycastHit2D[] hits = Physics2D.RaycastAll(rayOrigional.position,(GetIntDirection() == 1 ? Vector2.right : Vector2.left),viewLength);
        foreach(RaycastHit2D hit in hits)
        {
            PlayerController character = hit.collider.gameObject.GetComponent<PlayerController>();
            if(character == null) continue;
            // Opposing means a PlayerController whose type differs from this object's skillType.
            // The first match along the ray wins; with no match the result is null.
            if (character.currentTypeObject != GetComponent<SkillObjectOnePiece>().skillType)
            {
				enemy = character;
				break;
            }
        }
		return enemy;
	}
	
	public int GetIntDirection()
	{
		float yRotation = transform.rotation.eulerAngles.y;
		if(yRotation == 0)
		{
			return 1;
		}
		return -1;
	}
	public void SpawnHaku()
	{
		OnePieceSoundManager.Instance.MakeThrowSound();
		// The index advances before use, so with three points the throws go to 1, 2, 0, 1 and so
		// on.
		currentIndexSpawn ++;
		if(currentIndexSpawn == spawnPoints.Length)
			currentIndexSpawn = 0;
		GameObject haku = Instantiate(spawnObject,spawnPoints[currentIndexSpawn].position, spawnPoints[currentIndexSpawn].rotation );
		SkillObjectOnePiece skillObject = haku.GetComponent<SkillObjectOnePiece>();
		skillObject.skillType = this.GetComponent<SkillObjectOnePiece>().skillType;
	}
	
	IEnumerator FinishThread()
	{
		yield return new WaitForSeconds(timeAlive);
		isLooping = false;
		yield return new WaitForSeconds(delayToDissappear);
		animator.Play(endName);
	}
	
	public void PlayerAppear()
	{
		if(this.GetComponent<SkillObjectOnePiece>().skillType == PlayerController.type_object.PLAYER)
		{
			PlayerSpawner.instance.playerController.animator.Play("HakuAppear");
			PlayerSpawner.instance.playerController.transform.position = playerAppearTransform.position;
		}
		else
		{
			PlayerSpawner.instance.enemyController.animator.Play("HakuAppear");
			PlayerSpawner.instance.enemyController.transform.position = playerAppearTransform.position;
		}
	}
}
