/*
 * Tutorial prompt for defending. OK first hides the demo bar and opens the move list. After a
 * failed defence, SetTextToDefendFail swaps in the miss text and the fail state, so the next OK
 * only closes the panel. The other buttons show the defend tutorial, reload the current scene, or
 * show ads and load scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToDefendPanel : MonoBehaviour {
	public int state;
	
	public const int STATE_START_DEFEND = 1;
	public const int STATE_DEFEND_OK = 2;
	public const int STATE_DEFEND_FAIL = 3;
	
	public static HowToDefendPanel instance;
	
	public Text infoTxt;
	
	public string txtMiss;
	
	public GameObject dumbDefendBar;
	public MoveListControllerTotorial moveListController;
	// Use this for initialization
	void Start () {
		state = STATE_START_DEFEND;
		instance = this;
	}
	
	public void SetTextToDefendFail()
	{
		infoTxt.text = txtMiss;
		// Without this state change, the next OK would reopen the move list instead of just
		// closing the panel.
		state = STATE_DEFEND_FAIL;
	}
	
	public void OKBtnClick()
	{
		SoundManager.Instance.MakeClickSound();
		switch (state)
		{
		case STATE_START_DEFEND:
			gameObject.SetActive(false);
			dumbDefendBar.SetActive(false);
			moveListController.gameObject.SetActive(true);
			
			break;
		case STATE_DEFEND_OK:
			break;
		case STATE_DEFEND_FAIL:
			gameObject.SetActive(false);
			
			break;
		}
	}

    public void Next()
    {
        TutorialController.instance.ShowDefendTutorial();
    }

    public void FinishTutorial()
    {
        SoundManager.Instance.MakeClickSound();

        // The banner is shown and the full-screen ad check runs before the first scene is loaded.
        AdmobManager.Instance.ShowBanner();

        AdmobManager.Instance.CheckTimeToShowFullBanner();

        Application.LoadLevel(0);
    }

    public void PlayAgain()
    {
        SoundManager.Instance.MakeClickSound();

        // Reloading the current scene starts the tutorial over from its initial state.
        Application.LoadLevel(Application.loadedLevel);
    }
	
}
