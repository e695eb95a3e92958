/*
 * Plays one-shot clips from two arrays through one AudioSource, reached through the static sound
 * field.
 */
using UnityEngine;

public class ControllerSound : MonoBehaviour {
	public static ControllerSound sound;
	public AudioClip[] clip1;
	public AudioClip[] clip2;
	public AudioSource source;
	void Awake () {
		sound = this;
	}
	public void Sound1 (int i) {
		source.PlayOneShot (clip1 [i]);
	}
	public void Sound2 (int i) {
		source.PlayOneShot (clip2 [i]);
	}
}
