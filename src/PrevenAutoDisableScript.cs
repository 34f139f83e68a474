using UnityEngine;

public class PrevenAutoDisableScript : MonoBehaviour {

    public GameObject gameControler;

    private void Start()
    {
        // Forces the GameController on at start even if it was left disabled.
        gameControler.GetComponent<GameController>().enabled = true;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
