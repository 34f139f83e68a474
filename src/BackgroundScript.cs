/*
 * Shows a background sprite chosen by the stage number saved in PlayerPrefs.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {
    public Sprite[] backgrounds;
    SpriteRenderer sprite;
	// Use this for initialization
	void Start () {
        sprite = GetComponent<SpriteRenderer>();
        // Stage 0, which GetInt also returns when no key is saved, picks a random background;
        // stage 3 shows backgrounds[2].
        int stageId = PlayerPrefs.GetInt("stage");
        if (stageId == 0)
        {
            stageId = Random.Range(0, backgrounds.Length);
        }
        else
        {
            stageId--;
        }
        sprite.sprite = backgrounds[stageId];
	}
}
