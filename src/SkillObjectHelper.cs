/*
 * Gives a spawned skill object the same spawn and time-scale tools as SkillHelper, with index i
 * choosing from both arrays. Destroyable spawns take this object's own skillType instead of a
 * player's type, so skills that spawn further skills keep the same side.
 */
using UnityEngine;

public class SkillObjectHelper : MonoBehaviour {
	public GameObject[] objects;
	public Transform[] transforms;

	public void SumonObject(int i) {
		objects[i].transform.position = transforms[i].position;
		objects[i].transform.rotation = transforms[i].rotation;
		objects[i].SetActive (true);
	}

	public void SumonDestroyableObject(int i) {
		GameObject skillObj = Instantiate(objects[i], transforms[i].position, transforms[i].rotation) ;
		SkillObjectOnePiece obj = skillObj.GetComponent<SkillObjectOnePiece> ();
		// Both this object and the spawned prefab need the skill component, or GetComponent
		// returns null and this line throws.
		obj.skillType = GetComponent<SkillObjectOnePiece> ().skillType;
	}

	public void SumonDumbObject(int i) {
		Instantiate(objects[i], transforms[i].position, transforms[i].rotation) ;
	}

	public void ShowObject(int i) {
		objects [i].SetActive (true);
	}

	public void SlowTimeScale() {
		Time.timeScale = 0.2f;
	}

	public void NormalTimeScale() {
		Time.timeScale = 1;
	}
}
