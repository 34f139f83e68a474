/*
 * Resets this MyGameObject's scale to half size whenever it is disabled.
 */
using UnityEngine;

public class AndroidBarier : MyGameObject {
	
	void OnDisable(){
		transform.localScale = new Vector2 (0.5f, 0.5f);
	}
}
