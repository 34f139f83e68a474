/*
 * Holds the skill sound clips and plays each one on its own short-lived object, gated by a sound
 * setting stored in PlayerPrefs. Awake keeps the first instance alive across scene loads and
 * destroys later copies. It then defaults missing sound and music keys to 1, meaning on, and
 * caches both settings as booleans. Each public Make method passes one clip to MakeNormalSound,
 * which checks isSoundEnable and plays it at half volume.
 */
using UnityEngine;

public class OnePieceSoundManager : MonoBehaviour {
	public static OnePieceSoundManager Instance;
	public AudioClip dapSound, hitSound, bigbangSound, swordSound, flySound, waterSound, throwSound, fireThrowSound, fireBurnSound;
	public AudioClip bombSound, smokeSound, baocatSound, brookSound, frankyKame, meloSound, doffyCenterSound, fireSound, satSound, laserSound;

	public bool isSoundEnable, isMusicEnable;

	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			if (this != Instance) {
				Destroy(this.gameObject);
			}
		}

		//SOUND
		if (! PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt("sound", 1);
		}

		if (! PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt("music", 1);
		}
		PlayerPrefs.Save ();

		// Any stored value other than 1 reads as off. Both flags are read from PlayerPrefs only
		// here, so changes to the keys after Awake are not picked up by this instance.
		isSoundEnable = PlayerPrefs.GetInt ("sound") == 1 ? true : false;
		isMusicEnable = PlayerPrefs.GetInt ("music") == 1 ? true : false;
	}

	public void MakeDapSound() {
		MakeNormalSound (dapSound);
	}

	public void MakeNormalHitSound() {
		MakeNormalSound (hitSound);
	}

	public void MakeBigbangSound() {
		MakeNormalSound (bigbangSound);
	}

	public void MakeSwordSound() {
		MakeNormalSound (swordSound);
	}

	public void MakeFlySound() {
		MakeNormalSound (flySound);
	}

	public void MakeWaterSound() {
		MakeNormalSound (waterSound);
	}

	public void MakeThrowSound() {
		MakeNormalSound (throwSound);
	}

	public void MakeFireThrowSound() {
		MakeNormalSound (fireThrowSound);
	}

	public void MakeFireBurnSound() {
		MakeNormalSound (fireBurnSound);
	}

	public void MakeBombSound() {
		MakeNormalSound (bombSound);
	}

	public void MakeSmokeSound() {
		MakeNormalSound (smokeSound);
	}

	public void MakeBaoCatSound() {
		MakeNormalSound (baocatSound);
	}

	public void MakeBrookSound() {
		MakeNormalSound (brookSound);
	}

	public void MakeFrankyKameSound() {
		MakeNormalSound (frankyKame);
	}

	public void MakeMeloSoud() {
		MakeNormalSound (meloSound);
	}

	public void MakeDoffyCenterSound() {
		MakeNormalSound (doffyCenterSound);
	}

	public void MakeFireSound() {
		MakeNormalSound (fireSound);
	}

	public void MakeSatSound() {
		MakeNormalSound (satSound);
	}

	public void MakeLaserSound() {
		MakeNormalSound (laserSound);
	}

	void MakeNormalSound(AudioClip originalClip) {
		if (isSoundEnable == true) {
			// The position is always the origin and the volume is fixed at 0.5 for every skill
			// sound.
			PlayAudioClip (originalClip, Vector3.zero, 0.5f);
		}
	}

	/// <summary>
	/// Each call creates its own object and AudioSource, so sounds that overlap don't cut each
	/// other off. DontDestroyOnLoad lets a sound started before a scene load keep playing until the
	/// object is destroyed after the clip's length.
	/// </summary>
	AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.Play();
		// Every clip field must be assigned: a null clip makes clip.length throw after the object
		// has already been created.
		Destroy(go, clip.length);
		DontDestroyOnLoad (go);
		return source;
	}

	public bool IsSoundEnable() {
		return isSoundEnable;
	}

	public bool IsMusicEnable() {
		return isMusicEnable;
	}
}
