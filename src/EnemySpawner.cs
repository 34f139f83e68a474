/*
 * On Start, unless in test mode, this instantiates the enemy prefab chosen by the saved index at
 * the spawn point and switches it to AI control as an ENEMY.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {

	public GameObject[] enemies;

	public static EnemySpawner instance; 
	public Transform spawnPoint;

	public PlayerController enemyController;
	public bool isTestMode = false;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	void Start () {
		// GetInt returns 0 when the key is absent, so the first prefab is the default.
		int indexEnemy = PlayerPrefs.GetInt ("enemyIndex");
		if (!isTestMode) {
			GenEnemy (indexEnemy);
		}
	}

	public void GenEnemy(int index){
			GameObject enemy = Instantiate (enemies [index], spawnPoint.position, spawnPoint.rotation);
			enemyController = enemy.GetComponent<PlayerController>();
			enemyController.aiController.enabled = true;
			enemyController.currentTypeObject = PlayerController.type_object.ENEMY;
		
	}
}
