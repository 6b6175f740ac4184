/*
 * Serializable music holders: an indexed array of audio sources, plus menu, map and game clips.
 */
using UnityEngine;

[System.Serializable]
public struct TMusic 
{
    public int index;
    public AudioSource[] music;
}

[System.Serializable]
public struct TMusicTracks
{
    public AudioClip music_menu;
    public AudioClip music_map;
    public AudioClip[] music_game;
}
