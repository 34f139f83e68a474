/*
 * Drives the character and stage selection screen through a static instance that the buttons call
 * back into. On start it fills the button icons from the sprite arrays, restores the saved choices
 * and forces a first selection. After that, SelectChar keeps one character button lit and
 * SelectStage keeps one stage button lit. Play records training mode and loads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharSelectionControler : MonoBehaviour {

	public Sprite[] icons;
	public Sprite[] stages;
	public Image playerIcon;
	public Image enemyIcon;
	public int currentIndex;
	public static CharSelectionControler instance;
	public CharButton[] charButtons;
	public CharButton[] stageButtons;
	CharButton currentSelectedButton;
	public GameObject alertPanel;

	void Start()
	{
		instance = this;
		if (!PlayerPrefs.HasKey ("playerIndex")) {
			PlayerPrefs.SetInt ("playerIndex", -1);
		}
		currentIndex = PlayerPrefs.GetInt ("playerIndex");
		if (currentIndex == -1) {
		} else {
			// Remembers the saved button so the first SelectChar call dims it before lighting the
			// new one.
			currentSelectedButton = charButtons [currentIndex];
		}

		for (int i = 0; i < icons.Length; i++) {
			charButtons [i].charIcon.sprite = icons [i];
		}

		for (int i = 0; i < stages.Length; i++) {
			stageButtons [i].charIcon.sprite = stages [i];
		}
		charButtons [0].Click ();
		// GetInt returns 0 when no stage has been saved yet, so a first run starts on the first
		// stage.
		int index = PlayerPrefs.GetInt ("stage");
		stageButtons [index].SelectStage ();
	
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{

	}
	public void SelectChar(int indexOfChar)
	{
		if (currentSelectedButton != null)
			currentSelectedButton.SWitchOff ();
		currentIndex = indexOfChar;
		currentSelectedButton = charButtons [currentIndex];
		currentSelectedButton.SwitchOn ();
		SetSprite (indexOfChar);
	}

	public void SelectButtonClick(int i)
	{
		currentIndex = i;
	}

	public void Play()
	{
		SoundManager.Instance.MakeClickSound ();
		if (MenuControler.instance.isTrainingMode) {
			PlayerPrefs.SetInt ("IsTraining", 1);
		} else {
			PlayerPrefs.SetInt ("IsTraining", 0);
		}
		PlayerPrefs.Save ();
		Application.LoadLevel (1);
	}

	void SetSprite(int indexOfChar)
	{
		// Which portrait changes depends on the isSelectingPlayer flag of
		// MugenSelectCharController.
		if (MugenSelectCharController.instance.isSelectingPlayer) {
			playerIcon.sprite = icons [indexOfChar];
		} else {
			enemyIcon.sprite = icons [indexOfChar];
		}
	}

	public void SelectStage(int indexOfStage)
	{
		for (int i = 0; i < stages.Length; i++) {
			stageButtons [i].SWitchOff ();
		}
		stageButtons [indexOfStage].SwitchOn ();
	}

	public void ShowAlertPanel()
	{
		alertPanel.SetActive (true);
	}
}
