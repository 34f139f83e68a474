/*
 * A base behaviour that remembers its first sprite and restores it when hidden or off camera. It
 * also offers Show, Hide and Remove, and reads the facing direction from its rotation.
 */
using UnityEngine;

public class MyGameObject : MonoBehaviour {
	Sprite startSprite ;


	// Use this for initialization
	void Start () {
		startSprite = GetComponent<SpriteRenderer>().sprite;
	}
	
	public void Hide(){
		GetComponent<SpriteRenderer>().sprite = startSprite ;
		gameObject.SetActive (false);
	}

	void OnBecameInvisible(){
		GetComponent<SpriteRenderer>().sprite = startSprite ;
	}

	public void Show(){
		gameObject.SetActive (true);
	}

	public void Remove(){
		
		Destroy(gameObject);
	}


	public Vector2 GetVectorDirection(){
		// This reads the quaternion's y component, which is 0 with no turn about y, so an
		// unrotated object gives +1.
		if (transform.rotation.y == 0) {
			return new Vector2(1f, 0);
		}else{
			return new Vector2(-1f, 0);
		}
	}

	public virtual int GetIntDirection(){
		if (transform.rotation.y == 0) {
			return 1;
		} else {
			return -1;		
		}
	}
}
