using UnityEngine;

public class MovingPart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The movement stops as soon as KiBar clears canClick, so the position at the tap is kept.
		if (KiBar.instance.canClick) {
			
			transform.position = new Vector3 (
				transform.position.x + KiBar.instance.currentSpeed * Time.deltaTime,
				transform.position.y,
				transform.position.z
			);		
			// Once past the right marker the part wraps back to the start position, so the sweep
			// repeats.
			if (transform.position.x > KiBar.instance.topRight.position.x) {
				
				transform.position = KiBar.instance.startPosition.position;
			}
		}
	}
}
