/*
 * Serializable groups of sound clips. Each field is an AudioClip array, so a sound category can
 * hold any number of clips, including none, and a struct left unset holds null arrays.
 */
using UnityEngine;

[System.Serializable]
public struct TClips
{
    public AudioClip[] clip_bird_match;
    public AudioClip[] clip_task_panel;
    public AudioClip[] clip_object_move;
    public AudioClip[] clip_object_pick;
    public AudioClip[] clip_object_loop;
    public AudioClip[] clip_boss;
    public AudioClip[] clip_cat_match;
    public AudioClip[] clip_lightning_target;
    public AudioClip[] clip_finishlevel;
    public AudioClip[] clip_popup;
    public AudioClip[] clip_result_task;
    public AudioClip[] clip_wall_destroy;
    public AudioClip[] clip_figure;
    public AudioClip[] clip_dialog_panel;
}
