/*
 * Click plays the click sound and deactivates this button's parent GameObject.
 */
using UnityEngine;

public class OKButton : MonoBehaviour {

    public void Click()
    {
        SoundManager.Instance.MakeClickSound();
        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
