/*
 * Runs the main menu through public methods that UI buttons call. These methods toggle sound and
 * music, swap between two button groups, show or hide the character selection panel, choose
 * training or play mode, open external pages, quit, or erase saved preferences. Awake publishes
 * the object as a static instance so other scripts, such as the character selector, can call it.
 * Start then sets both toggles from the state SoundManager reports.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuControler : MonoBehaviour {

    public Toggle togleSound;
    public Toggle togleMusic;

    /// <summary>
    /// Assigned in Awake, so other scripts can use it in their Start; a later-created menu
    /// overwrites it.
    /// </summary>
    public static MenuControler instance;
    public GameObject btnGroup;

    public GameObject selectCharPanel;
    /// <summary>
    /// Only written here, by SetTrainingMode and SetPlayMode.
    /// </summary>
    public bool isTrainingMode;
    public string appUrl;

    public GameObject btnGroup1;
    public GameObject btnGroup2;
    private void Awake () {
        instance = this;
    }

    void Start () 
    {
        bool sound=SoundManager.Instance.IsSoundEnable();
        bool music=SoundManager.Instance.IsMusicEnable();
        togleSound.isOn=sound;
        togleMusic.isOn=music;
        
        
    }

    // Update is called once per frame
    void Update () {
    }

    public void TogleSound () {
        SoundManager.Instance.MakeClickSound ();
        SoundManager.Instance.TogleSound ();
    }

    public void TogleMusic () {
        SoundManager.Instance.MakeClickSound ();
        SoundManager.Instance.TogleMusic ();
    }

    public void OpenSetting () {
        SoundManager.Instance.MakeClickSound ();
    }

    public void HideSetting () {
        SoundManager.Instance.MakeClickSound ();
    }

    public void ShowBtnGroup () {
        btnGroup.SetActive (true);
    }

    public void MoreGame () {
        SoundManager.Instance.MakeClickSound ();
        // With no connection the method stops after the click sound and no page opens.
        if (!GameService.Instance.CheckConnection ()) return;
        Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
    }

    public void Rate () {
        Application.OpenURL (appUrl);
    }

    public void ShowSelectCharPanel () {
        selectCharPanel.SetActive (true);
    }

    public void SetTrainingMode () {
        isTrainingMode = true;
    }

    public void SetPlayMode () {
        isTrainingMode = false;
    }

    public void HideSelectCharPanel () {
        selectCharPanel.SetActive (false);
    }

    public void PlayBtnClick () {
        // PlayBtnClick and BackToMainMenu undo each other, so only one of the two groups shows at
        // a time.
        btnGroup1.SetActive (false);
        btnGroup2.SetActive (true);
    }

    public void BackToMainMenu () {
        btnGroup1.SetActive (true);
        btnGroup2.SetActive (false);
    }

    public void Quit () {
        Application.Quit ();
    }

    public void ResetData () {
        // Erases every saved key for the app, including the playerIndex and enemyIndex that the
        // character selector writes.
        PlayerPrefs.DeleteAll ();
    }
}
