/*
 * Each frame, shows the sprite at the index saved under playerIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharIcon : MonoBehaviour {

	public Sprite[] charSprites;
	public Image img;

	void Update() {
		int index = PlayerPrefs.GetInt ("playerIndex");

		img.sprite = charSprites [index];
	}
}
