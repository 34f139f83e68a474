/*
 * Drives the match flow through a GameStateManager: Awake hooks ProcessWhenGameStateChange to its
 * change event and starts in Playing. From then on, pause, resume and game over all go through
 * SetGameState, so panels, time scale and banners change in one place. Keyboard input in Update
 * and the public button handlers share the same Pause, Resume, Quit and Replay methods. Other
 * scripts reach it through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class GameController : MonoBehaviour {
	public float delayGameOver;
	public GameStateManager GSM;
	public static GameController Instance;
	public GameObject infoGroup;
	public GameObject gameoverPanel;
	public GameObject pausePanel;
	public GameObject helpPanel;
	public Text resultText;
	public int mode =MODE_ATK;
	public float maxPointX;
	public float minPointX;
	public string appUrl;
	public const int MODE_ATK=1;
	public const int MODE_DEF=2;
	void Awake(){
		Instance = this;
		GSM= new GameStateManager();				
		// Attached before the SetGameState call below, so the handler is already in place for the
		// very first state change.
		GSM.OnStateChange+= new OnStateChangeHandler(ProcessWhenGameStateChange);

		GSM.SetGameState(GameState.Playing);
		AdmobManager.Instance.HideBanner();
	}
	void Update(){
		if(Input.GetKeyDown(KeyCode.R))
		{
			Replay();
		}	
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// While a match runs, Escape toggles between Paused and Playing; once the game is over
			// it leaves to scene 0 instead.
			if(GSM.gameState != GameState.GameOver)
			{
				if(GSM.gameState != GameState.Paused)
				{
					Pause();
				}
				else
				{
					Resume();
				}
				
			}
			else
			{
				Quit();
			}
			
		}	
	}
	
	/**
	 * Check the state of the game whenever it be changed
	 */
	private void ProcessWhenGameStateChange(){
		Debug.Log("Gamestate change from " + GSM.lastGameState + " to " + GSM.gameState);
		switch(GSM.gameState){
			case GameState.GameOver:
			pausePanel.SetActive(false);
			gameoverPanel.SetActive(true);		
			// Freezing time also holds scaled coroutines and WaitForSeconds, so Quit and Replay
			// must reset timeScale to 1 before loading a scene.
			Time.timeScale =0;
				// The result is read from the player's health alone: any game over reached with
				// health above zero is shown as a win.
				if(PlayerSpawner.instance.playerController.health<=0)
				{
					resultText.text = "You Loose";
				}
				else
				{
					resultText.text = "You Win";
				}
			AdmobManager.Instance.ShowBanner();
			AdmobManager.Instance.CheckTimeToShowFullBanner();
			break;
			
		case GameState.Paused:
			Time.timeScale = 0;
			pausePanel.SetActive(true);
			AdmobManager.Instance.ShowBanner();
			break;
		case GameState.Playing:
			pausePanel.SetActive(false);
			Time.timeScale = 1;
			AdmobManager.Instance.HideBanner();
				
			break;
			
		case GameState.MainMenu:
				
			
			break;	
			
		}
		
		
	}
	
	public void NextRound(){
	}

	IEnumerator EnemyAttackBack()
	{
		
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Must be started with StartCoroutine; WaitForSeconds uses scaled time, so a pause during the
	/// delay also postpones the switch to GameOver.
	/// </summary>
	public IEnumerator GameOver(){
		yield return new WaitForSeconds(delayGameOver);
		GSM.SetGameState(GameState.GameOver);
	}

	
	public void Pause(){
		// On the game-over screen the pause action acts as quit, matching the Escape handling in
		// Update.
		if(GSM.gameState!=GameState.GameOver)
		{
			GSM.SetGameState(GameState.Paused);	
			SoundManager.Instance.MakeClickSound();
		}
		else
		{
			Quit();
		}
		
	}
	
	public void Resume(){
		GSM.SetGameState(GameState.Playing);
		SoundManager.Instance.MakeClickSound();
	}
	
	public void Quit(){
		// Time.timeScale is global and survives scene loads, so a paused or finished game would
		// otherwise start the menu frozen at 0.
		Time.timeScale =1;
		Application.LoadLevel(0);
		// After a game over, the full-screen ad check has already run in the GameOver case, so it
		// is only repeated when quitting mid-game.
		if(GSM.gameState != GameState.GameOver)
		{
			AdmobManager.Instance.CheckTimeToShowFullBanner();
		}
		if(!AdmobManager.Instance.HasLoadVideo())
		{
			AdmobManager.Instance.RequestRewardBasedVideo();
		}
		SoundManager.Instance.MakeClickSound();
	}
	
	public void Replay(){
		Time.timeScale =1;
		SoundManager.Instance.MakeClickSound();
		// Reloads the current scene by its index, so a new GameController runs Awake and starts
		// again in Playing.
		SceneManager.LoadScene(Application.loadedLevel);
		AdmobManager.Instance.CheckTimeToShowFullBanner();
	}
	
	public void Share(){
		
		Quit ();
	}
	
	public void Rate(){
		SoundManager.Instance.MakeClickSound();
		Application.OpenURL(appUrl);
	}
	
	public void IncreaseScore(){
	}
	
	public void IncreaseCoin(int numCoin){
	}

	public void RewardVideoBtnClick()
	{
	}
	public void ClickYesToWatchVideo()
	{
		// The reward mode is set before ShowRewardVideo, so it is already in place when the video
		// is shown.
		AdmobManager.Instance.currentRewardVideoMode = AdmobManager.Instance.MODE_DOUBLE_COIN;
		AdmobManager.Instance.ShowRewardVideo();
	}
	public void ClickNoToWatchVideo()
	{
	}
	public void ShowHelpPanel()
	{
		helpPanel.SetActive(true);
	}
	public void HideHelpPanel()
	{
		helpPanel.SetActive(false);
	}
}
