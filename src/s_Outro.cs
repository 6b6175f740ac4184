/*
 * Registers the static instance used by outro scene scripts, stops music and ambiences, then plays
 * sfx.
 */
using UnityEngine;

public class s_Outro : MonoBehaviour {
	public static s_Outro instance = null;
	public GameObject[] scenes;

	public AudioSource sfx;

	// Use this for initialization
	void Start () {
		instance = this;
		
		s_Audio.instance.ChangeMusic(null);
		s_Audio.instance.StopAllAmbiences();

		sfx.Play();
	}
}
