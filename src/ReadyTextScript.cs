/*
 * Passes a StartGame call on to the PlayerSpawner singleton.
 */
using UnityEngine;

public class ReadyTextScript : MonoBehaviour {

	public void StartGame(){
		PlayerSpawner.instance.StartGame ();
	}
}
