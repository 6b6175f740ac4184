/*
 * A serializable set of AudioSource references, one field per sound effect, covering buttons,
 * board objects, bonuses, cats, results and level events. Unlike TClips, which holds AudioClip
 * arrays, each field here is a single source component that carries its own playback settings.
 * Several names, such as bird_match and object_loop, also appear in TClips, but nothing in either
 * struct links the two.
 */
using UnityEngine;

[System.Serializable]
public struct TSfxNames
{
    public AudioSource sfx_button_click;
    public AudioSource sfx_button_over;
    public AudioSource sfx_task_panel;
    public AudioSource sfx_bird_match;
    public AudioSource sfx_object_move;
    public AudioSource sfx_object_pick;
    public AudioSource sfx_object_loop;
    public AudioSource sfx_bird_unbound;
    public AudioSource sfx_bomba_burn;
    public AudioSource sfx_bomba_exp;
    public AudioSource sfx_boss;
    public AudioSource sfx_cat_drop;
    public AudioSource sfx_cat_jump;
    public AudioSource sfx_cat_match;
    public AudioSource sfx_cat_move;
    public AudioSource sfx_fireworks_exp;
    public AudioSource sfx_fireworks_target;
    public AudioSource sfx_lightning_exp;
    public AudioSource sfx_lightning_target;
    public AudioSource sfx_paint_exp;
    public AudioSource sfx_paint_drop;
    public AudioSource sfx_finishlevel;
    public AudioSource sfx_gates;
    public AudioSource sfx_growup;
    public AudioSource sfx_nestling_open;
    public AudioSource sfx_popup;
    public AudioSource sfx_result_string;
    public AudioSource sfx_result_task;
    public AudioSource sfx_start_game;
    public AudioSource sfx_wall_destroy;
    public AudioSource sfx_figure;
    public AudioSource sfx_energyblock_match;
    public AudioSource sfx_seanestling_escape;
    public AudioSource sfx_fire_defeat;
    public AudioSource sfx_chest_diggin;
    public AudioSource sfx_snowman_build;
    public AudioSource sfx_snowman_complete;
    public AudioSource sfx_lifts;
    public AudioSource sfx_message;
    public AudioSource sfx_dialog_panel;
}
