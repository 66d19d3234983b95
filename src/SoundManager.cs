using UnityEngine;

/// <summary>
/// Singleton holding the game's clips: effects play once on one source, music loops on another.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioSource effectSource;
	public AudioSource musicSource;

	public AudioClip hitButton;
	public AudioClip levelUpClip;
	public AudioClip attackCuteClip;
	public AudioClip instantiateClip;
	public AudioClip evolutionClip;
	public AudioClip newHeroClip;
	public AudioClip destroyClip;
	public AudioClip damageClip;
	public AudioClip guardianCallClip;
	public AudioClip guardianCallResultClip;
	public AudioClip summonRareHero;
	public AudioClip dragonFireClip;

	public AudioClip villageBgm;
	public AudioClip bossDefenseBgm;
	public AudioClip godBattleBgm;
	public AudioClip slimeDungeonBgm;

	void Awake () {
		if (Instance) {
			DestroyImmediate (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	public void PlaySound (AudioClip clip) {
		effectSource.PlayOneShot (clip);
	}

	public void PlayMusic (AudioClip clip, bool loop) {
		musicSource.clip = clip;
		musicSource.loop = loop;
		musicSource.Play ();
	}

	public void Stop () {
		musicSource.Stop ();
	}
}
