/*
 * A countdown bar. Progress drains from 1 at speed per second, the fill follows it, and the object
 * deactivates itself at zero. Each enable picks the next speed, and running out reports a failed
 * move.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefendCounter : MonoBehaviour {

	public float speed;
	public Image foreGround;

	public float progress=1;
	int counter=-1;
	public float [] newSpeeds = new float[]{0.2f, 0.3f, 0.3f, 0.4f, 0.45f, 0.5f};

	// Update is called once per frame
	public void Update () {

		progress -= speed * Time.deltaTime;
		foreGround.fillAmount = progress;

		if (progress <= 0) {
			this.gameObject.SetActive(false);
		}
	}

	void OnEnable(){
		progress =1;
		counter++;
		// The counter clamps at the last entry, so from the sixth enable on the speed stays 0.5.
		if (counter >= newSpeeds.Length) {
			counter = newSpeeds.Length -1;
		}
		speed = newSpeeds [counter];
	}

	void OnDisable(){
	
		if (progress<0) {
			
			MoveListController.instance.ProcessWhenFinishMove(false);
		}else{
			
		}
	
	}
}
