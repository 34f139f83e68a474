using UnityEngine;

public class AutoDestroyObject : MonoBehaviour {

    public float timeAlive;

	// Use this for initialization
	void Start () {
        // Destroys this object timeAlive seconds after it starts.
        Destroy(gameObject, timeAlive);
	}
}
