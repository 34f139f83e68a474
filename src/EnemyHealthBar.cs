/*
 * Gives other code access to the enemy health Slider through a static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour {
	public static EnemyHealthBar instance;
	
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
