/*
 * Training version of the timing bar. After a short delay it shows the ready text and starts the
 * moving marker. Each accepted tap stops the marker and checks whether it sits on the target. A
 * hit plays the attack and moves the tutorial on to its next panel, while a miss shows the
 * how-to-attack panel in its miss state.
 */
using UnityEngine;
using System.Collections;

public class KibarTraining : KiBar {
	public static KibarTraining instance;
	public HowToAttackPanel howtoAtkPanel;
	public float delayTime;
	public float delayToShowDefendTutorial;
	// Use this for initialization
	void Start () {
		instance=this;
		currentRound = 0;
		// Integer Random.Range excludes its upper bound, so this gives 1 or 2, and the Range(3,5)
		// below gives 3 or 4.
		currentType = Random.Range(1,3);
		if(currentType != 3)
		{
			maxRound = Random.Range(3,5);
		}
		else
		{
			maxRound = Random.Range(1,4);
		}

		StartCoroutine(OnStartTraining());
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && canClick){
			// Only taps below the top fifth of the screen count, and only while Playing; e.g. on a
			// 1000-pixel-high screen, y must be under 800.
			if(Input.mousePosition.y <4*Screen.height/5 && GameController.Instance.GSM.gameState == GameState.Playing)
			{
				TapInTutorial();
			}
			
		}
	}
	protected IEnumerator OnStartTraining()
	{
		yield return new WaitForSeconds(0.1f);
		readyText.SetActive(true);
		yield return new WaitForSeconds(startDelay);
		canClick = true;
		movingPart.GetComponent<MovingPart>().enabled = true;
	}
	public void TapInTutorial()
	{
		// Cleared first, so further taps are ignored while the result of this one plays out.
		canClick = false;
		movingPart.SendMessage("Stop");
		if(CheckCollision())
		{
			Debug.Log("GOod");
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_ATTACK);
			PlayerSpawner.instance.playerController.StartCoroutine("Attack");
			SoundManager.Instance.MakeAttackSound1();
			StartCoroutine(ShowDefendTutorial());
		}
		else
		{
			Debug.Log("Try again");
			ResultTextControler.instance.ShowInfoText(TypeText.TYPE_MISS);
			SoundManager.Instance.MissSound();
			StartCoroutine("ShowHowToAtkPanel");
		}
	}
	IEnumerator ShowDefendTutorial()
	{
		yield return new WaitForSeconds(delayToShowDefendTutorial);
		TutorialController.instance.ShowNextPanel();
	}
	IEnumerator ShowHowToAtkPanel()
	{
		yield return new WaitForSeconds(delayTime);
		howtoAtkPanel.SetTextToAtkMiss();
		howtoAtkPanel.gameObject.SetActive(true);
		howtoAtkPanel.state = HowToAttackPanel.STATE_ATTACK_MISS;
	}
}
