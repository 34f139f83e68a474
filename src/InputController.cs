/*
 * Forwards on-screen input to the player's controller, ignoring every call until hasStart is set.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

	public PlayerController player;
	public bool hasStart ;
	public static InputController instance;
	void Start () {
		instance = this;
		player = PlayerSpawner.instance.playerController;
	}
	

	
	public void MoveLeft()
	{
		if(hasStart)
		player.ChangeToMoveLeft();
	}
	public void MoveRight()
	{
		if(hasStart)
		player.ChangeToMoveRight();
	}
	public void StartAttack()
	{
		if(hasStart)
		player.StartDoingCombo();
	}
	public void FinishAttack()
	{
		if(hasStart)
			player.FinishDoingCombo();
	}
	public void UseSkill(int index)
	{
		// Skill numbers start at one, and a skill whose status says unusable is ignored.
		if(hasStart)
		if(player.skillStatus[index-1].canUseSkill)
			player.UseSkill(index);
	}
	public void Jump()
	{
		if(hasStart)
		player.Jump();
	}
	public void StopMove()
	{
		if(hasStart)
		player.StopMove();
	}

	public void Charge()
	{
		if(hasStart)
		player.Charge();
	}
	
	public void UnCharge()
	{
		if(hasStart)
		player.UnCharge();
	}
}
