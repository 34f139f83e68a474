/*
 * Steps through the tutorial panels. The attack panel appears after delayToShowAtkTutorial,
 * ShowDefendTutorial replaces the next panel with the defend panel and a move list bar, and
 * ShowFinishPanel shows the finish panel after finishDelay.
 */
using UnityEngine;
using System.Collections;

public class TutorialController : MonoBehaviour {
	public static TutorialController instance;
	public GameObject howToAtkPanel;
	public GameObject nextPanel;
	public GameObject howToDefendPanel;
	public GameObject finishTutorialPanel;
	public float finishDelay;
	public GameObject dumbMoveListBar;
	public float delayToShowAtkTutorial;

	// Use this for initialization
	void Start () {
		instance = this;
		StartCoroutine (ShowHowToAtkPanel ());
	}
	
	// Update is called once per frame
	void Update () {
		// Running every frame keeps the Admob banner hidden for as long as the tutorial is active.
		AdmobManager.Instance.HideBanner ();
	}



	public void ShowNextPanel(){
		nextPanel.SetActive (true);
	}

	public void ShowDefendTutorial(){
		nextPanel.SetActive (false);
		howToDefendPanel.SetActive (true);
		dumbMoveListBar.SetActive (true);
	}

	public void ShowFinishPanel(){

		StartCoroutine (ThreadShowFinishPanel());
	}


	public IEnumerator ThreadShowFinishPanel(){
		yield return new WaitForSeconds (finishDelay);
		finishTutorialPanel.SetActive (true);
	}

	public IEnumerator ShowHowToAtkPanel(){
		yield return new WaitForSeconds (delayToShowAtkTutorial);
		howToAtkPanel.SetActive (true);
	}
}
