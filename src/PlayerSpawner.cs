/*
 * Spawns both fighters at start from prefab indices saved in PlayerPrefs, with spawnPoint[0] for
 * the player and spawnPoint[1] for the enemy. The normal path and the watch path load different AI
 * and cooldown data, and in watch mode the player is driven by AI as well. Training mode, also
 * read from PlayerPrefs, turns off the enemy AI, raises its health and shows the refresh and help
 * buttons. Other scripts reach the spawned controllers through the static instance.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour {
	public GameObject[] players;
	public static PlayerSpawner instance;
	public Transform[] spawnPoint;
	public PlayerController playerController;
	public PlayerController enemyController;
	public bool isWatchMode=false;
	public bool isTrainingMode;
	public bool isPlayerWin=false;
	//traning mode
	public GameObject refreshPositionBtn;
	public GameObject helpBtn;
	public Transform centerPoint;

	public bool isTestSkillMode =false;
	private AIInfo aiInfo;

	void Awake()
	{
		instance = this;
	}


	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first prefab in players is used
		// by default.
		int playerIndex = PlayerPrefs.GetInt("playerIndex");
		int enemyIndex = PlayerPrefs.GetInt("enemyIndex");
		//set AI info
		if(!isWatchMode)
		{
			// aiInfo must be loaded before the Gen calls, because each of them reads a charge
			// speed from it.
			aiInfo = AiInfoContainer.Load("monstercollection").aiInfo;
			GenPlayer(playerIndex);
			GenEnemy(enemyIndex);
			isTrainingMode = PlayerPrefs.GetInt("IsTraining")==1?true:false;
			if(isTrainingMode)
			{
				enemyController.GetComponent<AI>().enabled = false;
				// 1e6 cast to int gives 1000000 health to the training enemy.
				enemyController.health = (int)1e6;
				refreshPositionBtn.SetActive(true);
				helpBtn.SetActive(true);
			}
			else
			{
				refreshPositionBtn.SetActive(false);
				helpBtn.SetActive(false);
			}
		}
		else
		{
			aiInfo = AiInfoContainer.Load("monstercollectionWatchMode").aiInfo;
			GenPlayerWatchMode(playerIndex);
			GenEnemyWatchMode(enemyIndex);
		}

	}
	public void GenPlayer(int index)
	{
		GameObject player = Instantiate(players[index],spawnPoint[0].position,spawnPoint[0].rotation);
		playerController =player.GetComponent<PlayerController>();
		playerController.currentTypeObject = PlayerController.type_object.PLAYER;
		playerController.aiController.enabled = false;
		float fastChargeSpeed = aiInfo.chargeSpeed;
		//get info from csv string file and change skill cooldown
		float[] cooldowns =SkillStatusInfo.Load("skillinfo").skillCooldown;
		for(int i=0;i<playerController.skillStatus.Length;++i)
		{
			playerController.skillStatus[i].MAX_COOLDOWN = cooldowns[i];
			// The current cooldown starts equal to its maximum for every skill.
			playerController.skillStatus[i].cooldown = cooldowns[i];
			playerController.skillStatus[i].fastChargeSpeed = fastChargeSpeed;
		}
	}
	public void GenPlayerWatchMode(int index)
	{
		GameObject player = Instantiate(players[index],spawnPoint[0].position,spawnPoint[0].rotation);
		playerController =player.GetComponent<PlayerController>();
		playerController.currentTypeObject = PlayerController.type_object.PLAYER;
		// Unlike GenPlayer, the player's AI stays enabled here, and the cooldowns come from the
		// watch-mode table.
		playerController.aiController.enabled = true;
		float fastChargeSpeed = aiInfo.chargeSpeed;
		//get info from csv string file and change skill cooldown
		float[] cooldowns =SkillStatusInfo.Load("skillinfoWatchMode").skillCooldown;
		for(int i=0;i<playerController.skillStatus.Length;++i)
		{
			playerController.skillStatus[i].MAX_COOLDOWN = cooldowns[i];
			playerController.skillStatus[i].cooldown = cooldowns[i];
			playerController.skillStatus[i].fastChargeSpeed = fastChargeSpeed;
		}
	}

	public void GenEnemy(int index)
	{
		GameObject enemy = Instantiate(players[index],spawnPoint[1].position,spawnPoint[1].rotation);
		enemyController =  enemy.GetComponent<PlayerController>();		
		enemyController.currentTypeObject = PlayerController.type_object.ENEMY;
		float fastChargeSpeed = aiInfo.enemyChargeSpeed;
		//get info from csv string file and change skill cooldown
		float[] cooldowns =SkillStatusInfo.Load("skillinfo").skillCooldown;
		for(int i=0;i<enemyController.skillStatus.Length;++i)
		{
			// Same offset of 3 as in the watch version below; cooldowns must have at least
			// skillStatus.Length + 3 entries.
			enemyController.skillStatus[i].MAX_COOLDOWN = cooldowns[i+3];
			enemyController.skillStatus[i].cooldown = cooldowns[i+3];
			enemyController.skillStatus[i].fastChargeSpeed = fastChargeSpeed;
		}
	}
	public void GenEnemyWatchMode(int index)
	{
		GameObject enemy = Instantiate(players[index],spawnPoint[1].position,spawnPoint[1].rotation);
		enemyController =  enemy.GetComponent<PlayerController>();		
		enemyController.currentTypeObject = PlayerController.type_object.ENEMY;
		float fastChargeSpeed = aiInfo.enemyChargeSpeed;
		//get info from csv string file and change skill cooldown
		float[] cooldowns =SkillStatusInfo.Load("skillinfoWatchMode").skillCooldown;
		for(int i=0;i<enemyController.skillStatus.Length;++i)
		{
			enemyController.skillStatus[i].MAX_COOLDOWN = cooldowns[i+3];
			enemyController.skillStatus[i].cooldown = cooldowns[i+3];
			enemyController.skillStatus[i].fastChargeSpeed = fastChargeSpeed;
		}
	}

	//called in tutorial mode
	public void RefreshBtnClick()
	{
		// Puts the enemy back at centerPoint and replays its Start animation state.
		enemyController.transform.position = centerPoint.position;
		enemyController.animator.Play("Start");
	}
	public void StartGame()
	{
		// The enemy AI is switched on only outside training; the input controller is marked
		// started in both cases.
		if(!isTrainingMode)
		{
			enemyController.aiController.enabled = true;
		}
		InputController.instance.hasStart = true;
	}
}
