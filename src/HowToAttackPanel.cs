/*
 * Tutorial prompt for attacking. Its OK button reads state: at the start it hides the panel,
 * enables both training components and hides the demo bar and arrow; after a miss it hides the
 * panel, resets the ki bar and lets clicks through again. Start sets the first state and publishes
 * the static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToAttackPanel : MonoBehaviour {
	public int state;
	
	public const int STATE_START_ATTACK = 1;
	public const int STATE_ATTACK_TARGET = 2;
	public const int STATE_ATTACK_MISS = 3;
	
	public static HowToAttackPanel instance;
	
	public KibarTraining kibarTraining;
	public MovingPartTraining movingPartTraining;
	
	public Text infoTxt;
	
	public string txtMiss;
	
	public GameObject dumbKibar;
	public GameObject arrow;
	// Use this for initialization
	void Start () {
		state = STATE_START_ATTACK;
		instance = this;
	}
	
	public void SetTextToAtkMiss()
	{
		// Only the text changes here; state keeps whatever value it had.
		infoTxt.text = txtMiss;
	}
	
	public void OKBtnClick()
	{
		SoundManager.Instance.MakeClickSound();
		switch (state)
		{
		case STATE_START_ATTACK:
			gameObject.SetActive(false);
			kibarTraining.enabled = true;
			movingPartTraining.enabled = true;
			
			dumbKibar.SetActive(false);
			arrow.SetActive(false);
			
			break;
		// In the target state OK only plays the click, and the panel stays open.
		case STATE_ATTACK_TARGET:
			break;
		case STATE_ATTACK_MISS:
			gameObject.SetActive(false);
			kibarTraining.ResetKiBar();
			kibarTraining.canClick = true;
			break;
		}
	}
}
