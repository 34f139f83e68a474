/*
 * A timing bar. After a start delay, a moving part slides along the bar while canClick is set, and
 * a tap clears canClick. ResetKiBar places the target at a random x between topLeft and topRight
 * and returns the moving part to startPosition. CheckCollision tests whether the two parts' box
 * colliders overlap on x. Start and SwitchType pick a random type and round count.
 */
using UnityEngine;
using System.Collections;

public class KiBar : MonoBehaviour {

	public static KiBar instance;
	public GameObject movingPart;
	public GameObject  targetPart;


	public float currentSpeed;
	public Transform topLeft;
	public Transform topRight;
	public Transform startPosition;
	public float delayBeforeNextRound;
	private Bounds movingPartBound;
	private Bounds targetBound;

	public int maxRound;
	public int currentRound;

	public int currentType; // as description on GameController
	public int currentIndexInType; // 0, 1 , 2 . in type
	public int maxIndexOfType;

	public float[] speedOfType123;
	public float [] widthOfType4;

	public int currentLevel;
	public bool canClick;
	public float startDelay;

	public GameObject readyText;
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		currentRound = 0;
		// Integer Random.Range excludes its upper bound, so this gives type 1 or 2, and maxRound
		// then gets 3 or 4.
		currentType = Random.Range (1, 3);
		if(currentType!=3){
			maxRound = Random.Range (3, 5);
		}else{
			maxRound = Random.Range (1, 4);
		}
		StartCoroutine (OnStart());
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)&& canClick) {
			// The tap must be in the lower four-fifths of the screen during Playing. On an
			// 1000-pixel-high screen, only y below 800 counts.
			if(Input.mousePosition.y<4*Screen.height/5&&GameController.Instance.GSM.gameState == GameState.Playing){
				Tap();
			}		
		}
	}

	public void Tap(){
		canClick = false;

	}

	public void ResetKiBar(){
		float minX = topLeft.position.x;
		float maxX = topRight.position.x;
		float newPosition = Random.Range (minX, maxX);
		// The target keeps its y and is placed at z -1.
		targetPart.transform.position = new Vector3 (newPosition, targetPart.transform.position.y, -1);

		//set pos
		movingPart.transform.position = startPosition.position;

		SetCurrentSpeedAndTargetWidth ();

	}

	void SwitchType(){
		currentRound = 0;
		// This gives types 1 to 5. Type 3 gets 1 or 2 rounds, and the others get 3 to 5.
		currentType = Random.Range (1, 6);
		if(currentType!=3){
			maxRound = Random.Range (3, 6);
		}
		else{
			maxRound = Random.Range(1,3);
		}
		currentIndexInType = 0;
		// Types 1, 2 and 5 start at a random index, and type 2 starts only at 0 or 1. Types 3 and
		// 4 keep the index at 0.
		switch(currentType){
		case 1:
			currentIndexInType = Random.Range(0,3);
			maxIndexOfType = 3;
			break;
		case 2:
			currentIndexInType = Random.Range(0,2);
			maxIndexOfType = 3;
			break;
		case 3:
			maxIndexOfType = 2;
			break;
		case 4:
			maxIndexOfType = 2;
			break;
		case 5:
			currentIndexInType = Random.Range(0,3);
			maxIndexOfType = 5;
			break;
		default:
			break;

	}


	}

	void SetCurrentSpeedAndTargetWidth(){
	}

	
	protected IEnumerator OnStart(){
		yield return new WaitForSeconds (0.1f);
		readyText.SetActive (true);
		yield return new WaitForSeconds (startDelay);
		canClick = true;
		// Enabling MovingPart here means the bar starts moving only after startDelay.
		movingPart.GetComponent<MovingPart> ().enabled = true;
		SetCurrentSpeedAndTargetWidth ();

	}


	protected bool CheckCollision(){
		movingPartBound = movingPart.GetComponent<BoxCollider2D>().bounds;
		targetBound = targetPart.GetComponent<BoxCollider2D>().bounds;
		// The comparisons are strict, so edges that only touch do not count as an overlap.
		if (movingPartBound.max.x > targetBound.min.x && movingPartBound.min.x < targetBound.max.x) {

			return true;		
		}		
		return false;
		
	}
}
