using UnityEngine;

/// <summary>
/// Plays the menu sounds through the AudioSource beside it.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioClip MenuClickSound;
	public AudioClip MenuClick2Sound;

	public void PlayMenuClickSound() {
		GetComponent<AudioSource>().PlayOneShot(MenuClickSound);
	}

	public void PlayMenuClick2Sound() {
		GetComponent<AudioSource>().PlayOneShot(MenuClick2Sound);
	}
}
