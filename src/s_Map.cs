/*
 * When the map scene starts, this clears the pending level to load and the hovered button index,
 * then switches music and ambience to the map tracks.
 */
using UnityEngine;

public class s_Map : MonoBehaviour
{
	// Use this for initialization
	private void Start ()
	{
		s_LevelsList.loadLevel = -1;
		s_Map_Lev_button.overLevButton = -1;

		s_Audio.instance.ChangeMusic(s_Audio.instance.music_tracks.music_map);
		s_Audio.instance.ChangeAmbience(s_Audio.instance.ambiences_clips.ambience_map);
	}
}
