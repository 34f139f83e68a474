/*
 * Moves the object to a fixed spot with physics paused, waits deltaTime seconds, then returns it
 * to a fixed origin, plays Teleport and advances the game round. Teleport starts the sequence.
 */
using UnityEngine;
using System.Collections;

public class CellBarierSkill : MonoBehaviour {
	
	public float newXPos;
	public float newYPos;
	
	public float origionalX;
	public float origionalY;
	
	public float deltaTime;
	
	
	public void Teleport()
	{
		transform.position = new Vector2(newXPos,newYPos);
		GetComponent<Rigidbody2D>().isKinematic = true;
		// Each call starts its own return coroutine, so two Teleport calls lead to two NextRound
		// calls.
		StartCoroutine(AutoReturn());
	}
	
	IEnumerator AutoReturn()
	{
		yield return new WaitForSeconds(deltaTime);
		transform.position = new Vector2(origionalX,origionalY);
		GetComponent<Animator>().Play("Teleport");
		GetComponent<Rigidbody2D>().isKinematic = false;
        GameController.Instance.NextRound();
	}
}
