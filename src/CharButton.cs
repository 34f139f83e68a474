/*
 * A selectable tile for a character or stage. It dims or restores its background alpha as the
 * selection moves, and on click it passes its own index to the selection controllers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharButton : MonoBehaviour {

	public int indexOfChar;
	public Image backgroundImg;
	public Image charIcon;
	public Text titleTxt;

	public Color highlightColor;
	public Color normalColor;

	public GameObject priceInfo;

	void Start () {
	
	}
	
	public void SWitchOff(){
		Color c = backgroundImg.color;
		c.a = 0.45f;
		backgroundImg.color = c;
	}

	public void SwitchOn(){
		Color c = backgroundImg.color;
		c.a = 1;
		backgroundImg.color = c;
	}

	public void Click()
	{
		MugenSelectCharController.instance.SelectCharacter (indexOfChar);
		CharSelectionControler.instance.SelectChar (indexOfChar);
	}

	public void SelectStage()
	{
		// Saved right away so CharSelectionControler.Start can read the stage back on the next
		// load.
		PlayerPrefs.SetInt ("stage", indexOfChar);
		PlayerPrefs.Save ();
		CharSelectionControler.instance.SelectStage (indexOfChar);
	}
}
