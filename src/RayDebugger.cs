using UnityEngine;

public class RayDebugger : MonoBehaviour {

    public float rayLength;

    PlayerController playerController;
    // Use this for initialization
    void Start () {
        playerController = GetComponent<PlayerController>();
	}
	
	// Update is called once per frame
	void Update () {
        // Draws the player's facing ray in the Scene view only; direction 1 means right, anything
        // else left.
        Debug.DrawRay(transform.position,( playerController.GetIntDirection() ==1?Vector2.right:Vector2.left)*rayLength, Color.red);
	}
}
