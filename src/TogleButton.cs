/*
 * A sound on/off button. Start copies the current setting from SoundManager, Click flips both isOn
 * and SoundManager's setting, and the sprite follows isOn.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogleButton : MonoBehaviour {

    public Sprite sprite_on;
    public Sprite sprite_off;

    public bool isOn;

	// Use this for initialization
	void Start () {
        isOn = SoundManager.Instance.IsSoundEnable();

		SetSprite();
	}

    public void Click()
    {
        // isOn is flipped locally, not read again, so it matches the real setting only while
        // TogleSound flips the same setting Start read.
        isOn = !isOn;
        SetSprite();

        SoundManager.Instance.TogleSound();
        SoundManager.Instance.MakeClickSound();
    }

    public void SetSprite()
    {
        if(isOn)
        {
            GetComponent<Image>().sprite = sprite_on;
        }
        else
        {
            GetComponent<Image>().sprite = sprite_off;
        }
    }
}
