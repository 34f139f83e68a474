/*
 * A singleton that sets the result text's sprite from a type code and then activates it.
 */
using UnityEngine;

public class ResultTextControler : MonoBehaviour {
	public static ResultTextControler instance;
	public GameObject resultText;
	void Awake(){
		instance = this;
	}
	public void ShowInfoText(int type){
		resultText.GetComponent<ResultText> ().SetText (type);
		resultText.SetActive (true);
	}
}
