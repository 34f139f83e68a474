using UnityEngine;

public class MovingPartTraining : MovingPart {
	public static MovingPartTraining instance;
	// Use this for initialization
	void Start () {
		// Set in Start instead of Awake, so other scripts must not read it during their own Awake.
		instance = this;
	}
}
