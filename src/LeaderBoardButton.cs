/*
 * Button handlers that play the shared click sound; FaceBook also opens an external web page.
 */
using UnityEngine;

public class LeaderBoardButton : MonoBehaviour {
	public static LeaderBoardButton instance;

	void Start() {
		instance = this;
	}

	public void Click() {
		SoundManager.Instance.MakeClickSound ();
	}

	public void FaceBook() {
		SoundManager.Instance.MakeClickSound ();
		Application.OpenURL("https://www.facebook.com/SamplePageExample");
	}
}
