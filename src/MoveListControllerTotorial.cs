/*
 * Tutorial version of the arrow-tap defence. Each time it is enabled it randomizes the arrows and
 * resets the step counter. Update then shows a hand on the side to tap and advances one step for
 * each correct tap on that half of the screen. After the last arrow it reports success, starts the
 * enemy's Attack coroutine and shows the finish panel. The fail branch reopens the defend panel
 * after delayTime, and either way the list hides itself one second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MoveListControllerTotorial : MoveListController {

	public HowToDefendPanel howToDefendPanel;
	
	public float delayTime;
	
	public GameObject lefthadn;
	public GameObject righthand;
	void OnEnable()
	{
		InitMoveList();
		currentStep = 0;
	}
	
	void Update()
	{
		// After the last step currentStep equals numArrow, so this skips the lookup and the hands
		// stay hidden.
		if (currentStep < numArrow)
		{
			if (arrows[currentStep].currentDirection == "right")
			{
				ShowRightHand();
			}
			else
			{
				ShowLeftHand();
			}
		}
		
		
		// canPress is cleared on finish, which also keeps arrows[currentStep] from being read past
		// the end. A wrong-side tap does nothing, so the same arrow can be tried again.
		if (canPress == true && Input.GetMouseButtonDown(0) && GameController.Instance.GSM.gameState != GameState.Paused)
		{
			// Screen.width/2 is integer division: with a width of 1080 the split is 540, and a tap
			// exactly at x 540 matches neither side.
			if (Input.mousePosition.x > Screen.width/2)
			{
				if (arrows[currentStep].currentDirection == "right")
				{
					SoundManager.Instance.MakeClickSound();
					arrows[currentStep].SetSpriteWhenPress(true);
					currentStep++;
					if (currentStep == numArrow)
					{
						ProcessWhenFinishMove(true);
					}	
				}
			}
			else if (Input.mousePosition.x < Screen.width/2)
			{
				if (arrows[currentStep].currentDirection == "left")
				{
					SoundManager.Instance.MakeClickSound();
					arrows[currentStep].SetSpriteWhenPress(true);
					currentStep++;
					if (currentStep == numArrow)
					{
						ProcessWhenFinishMove(true);
					}
				}
			}
		}
	}
	
	public void ShowLeftHand()
	{
		righthand.SetActive(false);
		lefthadn.SetActive(true);
	}
	
	public void ShowRightHand()
	{
		righthand.SetActive(true);
		lefthadn.SetActive(false);
	}
	
	public void ProcessWhenFinishMove(bool isSuccess)
	{
		lefthadn.SetActive(false);
		righthand.SetActive(false);
		
		// Clearing canPress stops Update from taking more taps during the one-second hide delay.
		canPress = false;
		StartCoroutine(HideMoveList());
		if(isSuccess)
		{
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_SUCCESS);
			// The enemy's Attack coroutine is started on the enemy's own component, so it keeps
			// running after this list is hidden.
			PlayerSpawner.instance.enemyController.StartCoroutine("Attack");
			TutorialController.instance.ShowFinishPanel();
		}
		else
		{
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_FAIL);
			StartCoroutine("ShowDefendFailPanel");
		}
	}
	
	IEnumerator ShowDefendFailPanel()
	{
		// Waits delayTime before setting the fail text and state and showing the defend panel
		// again.
		yield return new WaitForSeconds(delayTime);
		howToDefendPanel.SetTextToDefendFail();
		howToDefendPanel.gameObject.SetActive(true);
	}
	
	public IEnumerator HideMoveList()
	{
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
	
	public void InitMoveList()
	{
		for (int i = 0; i < numArrow; i++)
		{
			arrows[i].gameObject.SetActive(true);
			// Random.value is between 0 and 1, so each arrow is right or left with about even
			// odds.
			if (Random.value >= 0.5f)
			{
				arrows[i].SetSPrite("right");
			}
			else
			{
				arrows[i].SetSPrite("left");
			}
		}
		
		canPress = true;
	}
}
