/*
 * Runs a two-step fighter pick: the player character first, then the enemy, and only then the
 * stages panel and play button appear. isSelectingPlayer decides which index SelectCharacter
 * stores, and each pick is saved under its PlayerPrefs key at once. SelectBtnClick moves forward a
 * step. Back and BackToSelectPlayer move back, and from the player step Back closes the panel
 * through MenuControler.instance. Moving between steps relies on
 * CharSelectionControler.instance.charButtons to trigger a character button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MugenSelectCharController : MonoBehaviour
{
    public Text btnText;
    public Text titleText;
    public bool isSelectingPlayer;
    public static MugenSelectCharController instance;

    public int playerIndex;
    public int enemyIndex;

    public Button playerBtn;
    public Button enemyBtn;

    public GameObject stagesPanel;

    public Text playerBtnText;
    public Text enemyBtnText;

    public GameObject playBtn;

    void Start()
    {
        // Seeds both keys with 0 on first run, so later reads find a stored index.
        if (!PlayerPrefs.HasKey("playerIndex"))
        {
            PlayerPrefs.SetInt("playerIndex", 0);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("enemyIndex"))
        {
            PlayerPrefs.SetInt("enemyIndex", 0);
            PlayerPrefs.Save();
        }
        // Set in Start rather than Awake, so other scripts should not reach it from their own
        // Awake.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.DeleteAll();
        }
        // Escape takes the same path as the on-screen Back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    /// <summary>
    /// The index is not range-checked here. For example, picking 3 during the enemy step sets
    /// enemyIndex to 3 and saves "enemyIndex" as 3, while playerIndex keeps its value.
    /// </summary>
    public void SelectCharacter(int index)
    {
        if (isSelectingPlayer)
        {
            playerIndex = index;
            PlayerPrefs.SetInt("playerIndex", index);
            PlayerPrefs.Save();
        }
        else
        {
            enemyIndex = index;
            PlayerPrefs.SetInt("enemyIndex", index);
            PlayerPrefs.Save();
        }

    }

    public void BackToSelectPlayer()
    {
        isSelectingPlayer = true;
        enemyBtn.gameObject.SetActive(false);
        playerBtn.interactable = true;
        playerBtnText.text = "Select";
        playBtn.SetActive(false);
        stagesPanel.SetActive(false);

        // Triggers the earlier player choice again; playerIndex must be a valid position in
        // charButtons.
        CharSelectionControler.instance.charButtons[playerIndex].Click();
    }
    public void SelectBtnClick()
    {
        SoundManager.Instance.MakeClickSound();
        if (isSelectingPlayer)
        {
            // Enters the enemy step and locks the player button, then triggers the first character
            // button as the enemy's starting choice.
            isSelectingPlayer = false;
            playerBtn.interactable = false;
            CharSelectionControler.instance.charButtons[0].Click();
            playerBtnText.text = "Selected";
            enemyBtnText.text = "Select";
            enemyBtn.interactable = true;
            enemyBtn.gameObject.SetActive(true);
        }
        else
        {
            // Second press confirms the enemy and reveals the stages panel and play button.
            enemyBtn.interactable = false;
            enemyBtnText.text = "Selected";

            playBtn.SetActive(true);
            stagesPanel.SetActive(true);
        }
    }

    public void Back()
    {
        // From the enemy step this returns to the player step; from the player step it closes the
        // panel.
        if (!isSelectingPlayer)
        {
            BackToSelectPlayer();
        }
        else
        {
            MenuControler.instance.HideSelectCharPanel();
        }
    }
}
