/*
 * When the menu scene starts, the shared audio switches to menu music and menu ambience.
 */
using UnityEngine;

public class s_MainMenu : MonoBehaviour
{
	// Use this for initialization
	private void Start () 
	{
		s_Audio.instance.ChangeMusic(s_Audio.instance.music_tracks.music_menu);
		s_Audio.instance.ChangeAmbience(s_Audio.instance.ambiences_clips.ambience_menu);
	}
}
