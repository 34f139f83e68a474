/*
 * Switches the animator to the loop state, then to the end state skillTime seconds later.
 */
using UnityEngine;
using System.Collections;

public class MiniSkillCombo : MonoBehaviour {

	public string loopState;
	public string endState;
	public float skillTime;
	public Animator animator;

	// Use this for initialization
	void Start () {
	
		animator = GetComponent<Animator> ();
	}

	public void ChangeToLoop() {
		animator.Play (loopState);

		// WaitForSeconds is scaled by Time.timeScale, so slow motion stretches the loop.
		StartCoroutine (FinishThread ());
	}

	IEnumerator FinishThread() {
		yield return new WaitForSeconds (skillTime);

		animator.Play (endState);
	}
}
