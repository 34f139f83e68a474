/*
 * Each frame, while KiBar allows clicks, the part moves right at KiBar's speed and snaps back to
 * startPosition after passing topRight. It also moves by moveSpeed and calls ChangeDirection when
 * it passes rightX going right or leftX going left.
 */
using UnityEngine;

public partial class MovingPart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (KiBar.instance.canClick) {
			
			transform.position = new Vector3 (
				transform.position.x + KiBar.instance.currentSpeed * Time.deltaTime,
				transform.position.y,
				transform.position.z
			);		
			if (transform.position.x > KiBar.instance.topRight.position.x) {
				
				transform.position = KiBar.instance.startPosition.position;
			}
		}

		Vector2 v = transform.position;
		v.x += moveSpeed*Time.deltaTime;
		transform.position = v;

		if(v.x>rightX && moveSpeed>0 || v.x<leftX && moveSpeed<0)
		{
			ChangeDirection();
		}
	}
}
