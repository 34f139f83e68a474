/*
 * Each method is public, parameterless and void, a shape that Unity animation events and UI events
 * accept, and forwards one sound request to a singleton manager. Most go to the skill sound
 * manager, but TeleportSound and MakeLightingSound go to SoundManager. Each call reads the
 * manager's static Instance, so that manager must already have run Awake, or the call throws a
 * null reference.
 */
using UnityEngine;

public class OPSoundHelper : MonoBehaviour {

	public void TeleportSound() {
		SoundManager.Instance.TeleportSound ();
	}

	public void MakeDapSound() {
		OnePieceSoundManager.Instance.MakeDapSound ();
	}

	public void MakeNormalHitSound() {
		OnePieceSoundManager.Instance.MakeNormalHitSound ();
	}

	public void MakeBigbangSound() {
		OnePieceSoundManager.Instance.MakeBigbangSound ();
	}

	public void MakeSwordSound() {
		OnePieceSoundManager.Instance.MakeSwordSound ();
	}

	public void MakeLightingSound() {
		// This one goes to SoundManager, like TeleportSound, and not to the manager that the other
		// methods use.
		SoundManager.Instance.LigntingSound ();
	}

	public void MakeFlySound() {
		OnePieceSoundManager.Instance.MakeFlySound ();
	}

	public void MakeWaterSound() {
		OnePieceSoundManager.Instance.MakeWaterSound ();
	}

	public void MakeThrowSound() {
		OnePieceSoundManager.Instance.MakeThrowSound ();
	}

	public void MakeFireThrowSound() {
		OnePieceSoundManager.Instance.MakeFireThrowSound ();
	}

	public void MakeFireBurnSound() {
		OnePieceSoundManager.Instance.MakeFireBurnSound ();
	}

	public void MakeBombSound() {
		OnePieceSoundManager.Instance.MakeBombSound ();
	}

	public void MakeSmokeSound() {
		OnePieceSoundManager.Instance.MakeSmokeSound ();
	}

	public void MakeBaoCatSound() {
		OnePieceSoundManager.Instance.MakeBaoCatSound ();
	}

	public void MakeBrookSound() {
		OnePieceSoundManager.Instance.MakeBrookSound ();
	}

	public void MakeFrankyKameSound() {
		OnePieceSoundManager.Instance.MakeFrankyKameSound ();
	}

	/// <summary>
	/// The wrapper keeps the manager's spelling, so event bindings must use this exact name.
	/// </summary>
	public void MakeMeloSoud() {
		OnePieceSoundManager.Instance.MakeMeloSoud ();
	}

	public void MakeDoffyCenterSound() {
		OnePieceSoundManager.Instance.MakeDoffyCenterSound ();
	}

	public void MakeFireSound() {
		OnePieceSoundManager.Instance.MakeFireSound ();
	}

	public void MakeSatSound() {
		OnePieceSoundManager.Instance.MakeSatSound ();
	}

	public void MakeLaserSound() {
		OnePieceSoundManager.Instance.MakeLaserSound ();
	}
}
