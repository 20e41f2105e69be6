/*
 * Plays button clicks when Constants reports sound on, and loops in-game music, both through the
 * AudioSource on its own object. The first instance to wake becomes the static instance.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {

	public static SoundController instance;
	public AudioClip ButtonClick;
	public AudioClip InGameMusic;

	void Awake () {
		if (instance == null)
			instance = this;
	}

	public void PlayButtonClick () {
		if (Constants.isSoundOn ())
			GetComponent<AudioSource> ().PlayOneShot (ButtonClick);
	}

	public void PlayInGameMusic () {
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = InGameMusic;
		source.loop = true;
		source.Play ();
	}
}
