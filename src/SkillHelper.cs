/*
 * Gives skill tools to an object that carries a PlayerController. The same index i picks an entry
 * from objects and its spawn point from transforms, so the two arrays must stay aligned.
 */
using UnityEngine;

public class SkillHelper : MonoBehaviour {
	public GameObject[] objects;
	public Transform[] transforms;

	public void SumonObject(int i) {
		// This moves and enables one existing object, so summoning it again relocates that object
		// rather than adding another.
		objects[i].transform.position = transforms[i].position;
		objects[i].transform.rotation = transforms[i].rotation;
		objects[i].SetActive (true);
	}

	public void SumonDestroyableObject(int i) {
		GameObject skillObj = Instantiate(objects[i], transforms[i].position, transforms[i].rotation) ;
		SkillObjectOnePiece obj = skillObj.GetComponent<SkillObjectOnePiece> ();
		// Copies this fighter's side onto the spawned object; the prefab must carry the skill
		// component, or the assignment throws.
		obj.skillType = GetComponent<PlayerController> ().currentTypeObject;
	}

	public void SumonDumbObject(int i) {
		Instantiate(objects[i], transforms[i].position, transforms[i].rotation) ;
	}

	public void ShowObject(int i) {
		objects [i].SetActive (true);
	}

	public void SlowTimeScale() {
		// Changes the global time scale for every object to one fifth speed, until NormalTimeScale
		// sets it back to 1.
		Time.timeScale = 0.2f;
	}

	public void NormalTimeScale() {
		Time.timeScale = 1;
	}
}
