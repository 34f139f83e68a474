/*
 * At start, labels the button of the saved character "OK", and on first run stores index 0 under
 * the playerIndex key.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectCharacterPanel : MonoBehaviour {

    public Text[] charsBtnTxt;
    // Use this for initialization
    void Start () {
		if(!PlayerPrefs.HasKey("playerIndex"))
        {
            PlayerPrefs.SetInt("playerIndex",0);
            currentCharacter = 0;
        }
        else
        {
            currentCharacter = PlayerPrefs.GetInt("playerIndex");
        }

        // The stored index must lie within charsBtnTxt, or this line throws
        // IndexOutOfRangeException.
        charsBtnTxt[currentCharacter].text = "OK";
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public int currentCharacter;
}
