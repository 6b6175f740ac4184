/*
 * Registers the static instance that scene scripts use, silences music and ambiences, then plays
 * sfx.
 */
using UnityEngine;

public class s_Intro : MonoBehaviour {
	public static s_Intro instance = null;
	public GameObject[] scenes;

	public AudioSource sfx;

	void Start () {
		instance = this;

		s_Audio.instance.ChangeMusic(null);
		s_Audio.instance.StopAllAmbiences();

		sfx.Play();
	}
}
