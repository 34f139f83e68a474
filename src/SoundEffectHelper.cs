/*
 * Each method is public, parameterless and void, a shape that Unity animation events and UI events
 * accept, and forwards one call to the SoundManager singleton. Some wrapper names differ from the
 * manager methods they reach, so bindings must use the wrapper's name. For example, AttackSound
 * calls MakeAttackSound1 and LightingSound calls LigntingSound. SoundManager must have set its
 * Instance before any of these run.
 */
using UnityEngine;

public class SoundEffectHelper : MonoBehaviour {

	public void ExplosionSound() {
		SoundManager.Instance.ExplosionSound ();
	}

	public void SmallBlastSound() {
		SoundManager.Instance.SmallBlastSound ();
	}

	public void MissSound() {
		SoundManager.Instance.MissSound ();
	}

	public void AttackSound() {
		// This is the only wrapper that reaches a numbered attack sound.
		SoundManager.Instance.MakeAttackSound1 ();
	}

	public void DiaBaySound() {
		SoundManager.Instance.DiaBaySound();
	}

	public void ThrowSound() {
		SoundManager.Instance.ThrowSound ();
	}

	public void BeamSound() {
		SoundManager.Instance.BeamSound ();
	}

	public void KrilinMultiBlastSound() {
		SoundManager.Instance.KrilinMultiBlast ();
	}

	public void TeleportSound() {
		SoundManager.Instance.TeleportSound ();
	}

	public void LightingSound() {
		// This makes the same manager call as MakeLightingSound in the other helper, so either
		// helper can play this sound.
		SoundManager.Instance.LigntingSound ();
	}

	public void MakeAuraSound() {
		SoundManager.Instance.MakeAuraSound ();
	}

	public void MakeBigbangFire() {
		SoundManager.Instance.MakeBigbangFire ();
	}

	public void MakeSkillFire() {
		SoundManager.Instance.MakeSkillFire ();
	}

	public void MakeDeathFall() {
		SoundManager.Instance.MakeDeathFall ();
	}

	public void MakeDiscSkill() {
		SoundManager.Instance.MakeDiscSkill ();
	}

	public void MakeKiExplosion() {
		SoundManager.Instance.MakeKiExplosion ();
	}

	public void MakeLigntingCharge() {
		SoundManager.Instance.MakeLigntingCharge ();
	}

	public void MakeMassCharge() {
		SoundManager.Instance.MakeMassCharge ();
	}

	public void MakePowerUp() {
		SoundManager.Instance.MakePowerUp ();
	}

	public void MakeAxit() {
		SoundManager.Instance.MakeAxit ();
	}

	public void MakeSbcFire() {
		SoundManager.Instance.MakeSbcFire ();
	}

	public void MakeScatterBeam() {
		SoundManager.Instance.MakeScatterBeam ();
	}

	public void MakeSenzu() {
		SoundManager.Instance.MakeSenzu ();
	}

	public void MakeTelekinesisFire() {
		SoundManager.Instance.MakeTelekinesisFire ();
	}
}
