/*
 * A left/right tap sequence. Each enable shows the boss counter and deals a random direction to
 * each arrow. Each tap on the right or left half of the screen must match the current arrow: a
 * match plays a click and advances, while the final match or any mismatch ends the sequence.
 * DefendCounter's timeout also ends it. Ending hides the counter, blocks input, starts the Attack
 * coroutine on PlayerSpawner's enemyController, shows a fail text on failure, and hides this
 * object after one second.
 */
using UnityEngine;
using System.Collections;

public class MoveListController : MonoBehaviour {
	public int numArrow;
	public ArrowScript[] arrows;
	public int currentStep;
	public static MoveListController instance;
	public GameObject  bossCounter;
	public bool canPress = true;
	public int numSkillOfPlayer = 1;
	public string  skillName = "Skill2";

	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void OnEnable () {
		bossCounter.SetActive(true);
		InitMoveList ();
		currentStep = 0;

	}
	// Update is called once per frame
	void Update () {
		if (canPress && Input.GetMouseButtonDown(0)&&GameController.Instance.GSM.gameState!=GameState.Paused) {
            // A tap exactly on the centre column matches neither branch and is ignored.
            if (Input.mousePosition.x >Screen.width / 2) {
				// right
				if (arrows [currentStep].currentDirection == "right") {
					SoundManager.Instance.MakeClickSound();
					arrows [currentStep].SetSpriteWhenPress (true);
					currentStep++;
					if (currentStep == numArrow) {
						ProcessWhenFinishMove (true);
						
					}
				}
				else {
					//press wrong
					arrows [currentStep].SetSpriteWhenPress (false);
					ProcessWhenFinishMove (false);
				}
			}
            else if (Input.mousePosition.x < Screen.width / 2)
            { 
				//left
				if (arrows [currentStep].currentDirection == "left") {
					SoundManager.Instance.MakeClickSound();
					arrows [currentStep].SetSpriteWhenPress (true);
					currentStep++;
					if (currentStep == numArrow) {
						ProcessWhenFinishMove (true);
					}
				} else {
					//press wrong
					arrows [currentStep].SetSpriteWhenPress (false);
					ProcessWhenFinishMove (false);
				}
			}
		}
	}

	public void ProcessWhenFinishMove(bool isSuccess){
		bossCounter.SetActive(false);
		canPress = false;
		PlayerSpawner.instance.enemyController.StartCoroutine ("Attack");
		StartCoroutine (HideMoveList());
			if (!isSuccess) {
			
				ResultTextControler.instance.ShowInfoText (TypeText.TYPE_FAIL);
			}
	}

	public IEnumerator HideMoveList(){
		yield return new WaitForSeconds (1f);
		gameObject.SetActive (false);
	}
	public void InitMoveList(){
		// Only the first numArrow entries are used, so arrows must hold at least that many.
		for (int i=0; i<numArrow; i++) {
			arrows[i].gameObject.SetActive(true);
			if (Random.value>=0.5f){
				arrows[i].SetSPrite("right");
			}else{
				arrows[i].SetSPrite("left");
			}

		}

		canPress = true;
	}
}
