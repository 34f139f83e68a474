/*
 * Holds the sound-effect clips and plays them through a persistent singleton, while the
 * AudioSource on its own GameObject carries the background music. Awake keeps the first instance
 * alive across scenes, destroys later copies, and loads the sound and music switches from
 * PlayerPrefs, with both on by default. Each effect method sends its clip through MakeNormalSound,
 * which drops it when sound is off and otherwise spawns a throwaway source. The toggles flip the
 * flags and save them at once.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioClip explosion;
	public AudioClip miniExplosion;
	public AudioClip smallBlast;
	public AudioClip attackSound;
	public AudioClip miss;
	public AudioClip diabay;
	public AudioClip throwSound;
	public AudioClip beamSound;
	public AudioClip hit1;
	public AudioClip krilinMultiBlast;
	public AudioClip congratulationSound;
    public AudioClip aura;
	public AudioClip bigbang_fire;
	public AudioClip skill_fire;
	public AudioClip death_fall;
	public AudioClip disc_skill;
	public AudioClip finalflash;
	public AudioClip finger_laaser;
	public AudioClip kiexplosion;
	public AudioClip ligntingcharge;
	public AudioClip masscharge;
	public AudioClip powerup;
	public AudioClip axit;
	public AudioClip sbc_fire;
	public AudioClip scatter_beam;
	public AudioClip senzu;
	public AudioClip telekinesis_fire;
	public AudioClip teleport;
	public AudioClip lighting;
	public AudioClip coin;
	public AudioClip clickSound;
	public AudioClip startSound;

	public bool isSoundEnable;
	public bool isMusicEnable;


	void Awake()
	{
		// Awake runs for each copy a scene brings in. Only the first survives, but later copies
		// still run the rest of Awake before they are destroyed.
		if (Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (this != Instance)
		{
			Destroy(gameObject);
		}

		// Missing keys are written as 1 so a first launch has sound and music on. Save flushes
		// them before they are read back.
		if (!PlayerPrefs.HasKey("sound"))
			PlayerPrefs.SetInt("sound", 1);

		if (!PlayerPrefs.HasKey("music"))
			PlayerPrefs.SetInt("music", 1);
		PlayerPrefs.Save();

		isSoundEnable = PlayerPrefs.GetInt("sound") == 1 ? true : false;
		isMusicEnable = PlayerPrefs.GetInt("music") == 1 ? true : false;
	}


	public void MakePlaySound()
	{
		MakeNormalSound(startSound);
	}

	public void MakeCongratulationSound()
	{
		MakeNormalSound(congratulationSound);
	}

	public void ExplosionSound()
	{
		MakeNormalSound(explosion);
	}

	public void MakeMiniExplosionSound()
	{
		MakeNormalSound(miniExplosion);
	}

	public void SmallBlastSound()
	{
		MakeNormalSound(smallBlast);
	}

	public void MissSound()
	{
		MakeNormalSound(miss);
	}

	public void MakeAttackSound1()
	{
		MakeNormalSound(attackSound);
	}

	public void HitSound()
	{
		MakeNormalSound(hit1);
	}

	public void MakeClickSound()
	{
		MakeNormalSound(clickSound);
	}

	public void DiaBaySound()
	{
		MakeNormalSound(diabay);
	}

	public void ThrowSound()
	{
		MakeNormalSound(throwSound);
	}

	public void BeamSound()
	{
		MakeNormalSound(beamSound);
	}

	public void KrilinMultiBlast()
	{
		MakeNormalSound(krilinMultiBlast);
	}

	public void TeleportSound()
	{
		MakeNormalSound(teleport);
	}

	public void LigntingSound()
	{
		MakeNormalSound(lighting);
	}

	public void MakeAuraSound()
	{
		MakeNormalSound(aura);
	}

	public void MakeBigbangFire()
	{
		MakeNormalSound(bigbang_fire);
	}

	public void MakeSkillFire()
	{
		MakeNormalSound(skill_fire);
	}

	public void MakeDeathFall()
	{
		MakeNormalSound(death_fall);
	}

	public void MakeDiscSkill()
	{
		MakeNormalSound(disc_skill);
	}

	public void MakeKiExplosion()
	{
		MakeNormalSound(kiexplosion);
	}

	public void MakeLigntingCharge()
	{
		MakeNormalSound(ligntingcharge);
	}

	public void MakeMassCharge()
	{
		MakeNormalSound(masscharge);
	}

	public void MakePowerUp()
	{
		MakeNormalSound(powerup);
	}

	public void MakeAxit()
	{
		MakeNormalSound(axit);
	}

	public void MakeSbcFire()
	{
		MakeNormalSound(sbc_fire);
	}

	public void MakeScatterBeam()
	{
		MakeNormalSound(scatter_beam);
	}

	public void MakeSenzu()
	{
		MakeNormalSound(senzu);
	}

	public void MakeTelekinesisFire()
	{
		MakeNormalSound(telekinesis_fire);
	}

	public void MakeCoinSound()
	{
		MakeNormalSound(coin);
	}


	/// <summary>
	/// The music is the AudioSource on this object, so disabling the component silences it without
	/// touching one-shot effects.
	/// </summary>
	public void StopMusic()
	{
		GetComponent<AudioSource>().enabled = false;
	}

	public void PlayMusic()
	{
		// Does nothing when music is switched off, so callers can call it without checking the
		// flag first.
		if (isMusicEnable)
		{
			GetComponent<AudioSource>().enabled = true;
		}
	}

	private void MakeNormalSound(AudioClip originalClip)
	{
		// Every effect passes through here, so the sound flag mutes all of them at one point. The
		// volume is fixed at 0.5.
		if (isSoundEnable)
		{
			PlayAudioClip(originalClip, Vector3.zero, 0.5f);
		}
	}

	private AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		// Each call makes its own object and source, so overlapping effects play together instead
		// of cutting each other off.
		var go = new GameObject ("One shot audio");
		go.transform.position = position;
		var source = go.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.Play ();
		// The object is removed once the clip's length has passed. DontDestroyOnLoad lets a sound
		// started just before a scene load finish playing, such as the click in
		// CharSelectionControler.Play.
		Destroy (go, clip.length);
		DontDestroyOnLoad (go);
		return source;
	}

	public void SaveSoundInfo()
	{
	}

	public bool IsSoundEnable()
	{
		return isSoundEnable;
	}

	public bool IsMusicEnable()
	{
		return isMusicEnable;
	}

	public void TogleSound()
	{
		isSoundEnable = !isSoundEnable;
		if (isSoundEnable)
		{
			PlayerPrefs.SetInt("sound", 1);
		}
		else
		{
			PlayerPrefs.SetInt("sound", 0);
		}
		PlayerPrefs.Save();
	}

	public void TogleMusic()
	{
		isMusicEnable = !isMusicEnable;
		if (isMusicEnable)
		{
			PlayerPrefs.SetInt("music", 1);
		}
		else
		{
			PlayerPrefs.SetInt("music", 0);
		}
		PlayerPrefs.Save();
	}
		
	void OnApplicationQuit() 
	{
		SaveSoundInfo();
	}
}
