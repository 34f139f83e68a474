/*
 * A single arrow in a move list: SetSPrite records the direction and shows its sprite, and
 * SetSpriteWhenPress later marks the press as correct or wrong.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {
	/// <summary>
	/// Index 0 is left, 1 right, 2 correct press and 3 wrong press.
	/// </summary>
	public Sprite[] sprites;
	public SpriteRenderer currentSprite;
	public string currentDirection;
	// Use this for initialization
	void Awake () {
		currentSprite = GetComponent<SpriteRenderer> ();
	}

	public void SetSPrite(string direction){
		currentDirection = direction;
		if (currentDirection == "right") {
			currentSprite.sprite = sprites [1];
		} else {
			currentSprite.sprite =sprites[0];
		}
	}

	public void SetSpriteWhenPress(bool isCorrect){
		if (isCorrect == true) {
			currentSprite.sprite = sprites [2];
		} else {
			currentSprite.sprite = sprites[3];
		}
	}
}
