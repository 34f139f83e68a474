using UnityEngine;
using UnityEngine.UI;

public class TutorialPanel : MonoBehaviour {

    public GameObject background;
    public Text title;
    public Text content;

    public Sprite[] bgs;
    public string[] titles;
    public string[] contents;

    public int currentId;

    /// <summary>
    /// Only pages 0 and 1 are shown; Next wraps back to 0 after maxId.
    /// </summary>
    private int maxId = 1;
    
	// Use this for initialization
	void Start () {
        // Starting at -1 lets the Next call show page 0.
        currentId = -1;
        Next();
	}
	
	// Update is called once per frame
	void Update () {                                                   
        
            // Back key returns to scene 0 and shows the banner there.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AdmobManager.Instance.ShowBanner();
                Application.LoadLevel(0);
                return;
            }
            // Hides the banner every frame while this panel runs, but not on the frame Escape is
            // pressed.
            AdmobManager.Instance.HideBanner();
        
	}

    public void Next()
    {
        SoundManager.Instance.MakeClickSound();
        currentId++;
        if (currentId > maxId)
        {
            currentId = 0;
        }
        title.text = titles[currentId];
        content.text = contents[currentId];

        // bgs, titles and contents must each have at least maxId + 1 entries.
        background.GetComponent<SpriteRenderer>().sprite = bgs[currentId]; 
    }

    public void Back()
    {
        SoundManager.Instance.MakeClickSound();

        AdmobManager.Instance.ShowBanner();
        Application.LoadLevel(0);
    }


}
