/*
 * Serializable audio holders: TAmbience pairs an index with audio sources, and TAmbiences groups
 * menu, map and game clips.
 */
using UnityEngine;

[System.Serializable]
public struct TAmbience
{
    public int index;
    public AudioSource[] ambience;
}

[System.Serializable]
public struct TAmbiences
{
    public AudioClip ambience_menu;
    public AudioClip ambience_map;
    public AudioClip[] ambience_game;
}
