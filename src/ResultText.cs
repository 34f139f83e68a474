/*
 * A result text whose sprite is chosen by an integer code indexing textSprite.
 */
using UnityEngine;

public class ResultText : MyGameObject {
	public Sprite[] textSprite;
	public SpriteRenderer sprite;
	
	void Start () {
		sprite = GetComponent<SpriteRenderer> ();
	}
	public void SetText(int code){
		sprite.sprite = textSprite [code];
	}
}
