/*
 * Gives other code access to the player health Slider through a static instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealthBar : MonoBehaviour {
	public static PlayerHealthBar instance;

	[HideInInspector]
	public Slider slider;
	// Use this for initialization
	void Awake () {
		instance = this;
		slider = GetComponent<Slider>();
	}
	
	public void SetValue(float value){
		slider.value = value;
	}
}
