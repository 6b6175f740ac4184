/*
 * Loads the game's music, ambience and sound effects from .ogg files in a folder beside the
 * build's data folder when s_Common.loadSoundDataFromExternalFiles is set, storing each clip into
 * slots on s_Audio.instance. Files are fetched strictly one at a time: each request is polled once
 * per frame until done before the next begins. The ChangeResolution scene is loaded after the last
 * file, or at once when external loading is off, so that scene follows this one in both cases.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class s_LoadSoundData : MonoBehaviour 
{
	/// <summary>
	/// Awake runs before any frame. With the flag off no file is touched and the scene switch
	/// happens immediately. With it on, s_Audio.instance must already exist, because the coroutine
	/// reads it before its first yield.
	/// </summary>
	void Awake()
	{
		if (!s_Common.loadSoundDataFromExternalFiles)
		{
			SceneManager.LoadScene("ChangeResolution");
			// Returning here keeps the loader from starting after the scene switch was requested.
			return;
		}

		// StartCoroutine runs the loader up to its first yield right away, then resumes it each
		// frame on this object; destroying this object would stop the loading.
		StartCoroutine(LoadSoundDataFromFiles());
	}

	/// <summary>
	/// Each wait is a per-frame poll rather than a blocking read, so frames keep running between
	/// files. Total time is the sum of all file load times, since no two requests overlap.
	/// </summary>
	IEnumerator LoadSoundDataFromFiles()
	{
		// dataPath points at the build's data folder, so the '..' step looks for the sound folder
		// next to it.
		string path = Application.dataPath + "/..//Sound And Music";

		// The number of game music files comes from the length of the existing music_game array,
		// so names run Game_0 to Game_{n-1}. Adding a track means growing the array as well as
		// adding a file.
		int count = s_Audio.instance.music_tracks.music_game.Length;
		for (int i = 0; i < count; i++)
		{
			var www = new WWW("file:///" + path + "/Music/Game_" + i + ".ogg"); // Load the Audio Clip
			if (www != null)
			{
				while (!www.isDone) yield return null;
				// The clip is read only once the request reports done, and the existing slot is
				// overwritten in place.
				s_Audio.instance.music_tracks.music_game[i] = www.audioClip;
			}
		}

		// Map and menu music are single fixed files rather than indexed ones, each waited on the
		// same way.
		var www_music_map = new WWW("file:///" + path + "/Music/Map.ogg"); // Load the Audio Clip
		while (!www_music_map.isDone) yield return null;
		s_Audio.instance.music_tracks.music_map = www_music_map.audioClip;


		var www_music_menu = new WWW("file:///" + path + "/Music/Menu.ogg"); // Load the Audio Clip
		while (!www_music_menu.isDone) yield return null;
		s_Audio.instance.music_tracks.music_menu = www_music_menu.audioClip;



		// AMBIANCE ------------------------------------------------------------
		count = s_Audio.instance.ambiences_clips.ambience_game.Length;
		// Ambience files are zero-based like the music ones, so ambience_loc_0 fills slot 0. Their
		// count again follows the existing ambience_game array length.
		for (int i = 0; i < count; i++)
		{
			var www = new WWW("file:///" + path + "/Ambience/ambience_loc_" + i + ".ogg"); // Load the Audio Clip
			if (www != null)
			{
				while (!www.isDone) yield return null;
				s_Audio.instance.ambiences_clips.ambience_game[i] = www.audioClip;
			}
		}

		// Map and menu ambience go into their own named fields rather than the indexed array.
		var www_ambience_map = new WWW("file:///" + path + "/Ambience/ambience_map.ogg"); // Load the Audio Clip
		while (!www_ambience_map.isDone) yield return null;
		s_Audio.instance.ambiences_clips.ambience_map = www_ambience_map.audioClip;

		var www_ambience_menu = new WWW("file:///" + path + "/Ambience/ambience_menu.ogg"); // Load the Audio Clip
		while (!www_ambience_menu.isDone) yield return null;
		s_Audio.instance.ambiences_clips.ambience_menu = www_ambience_menu.audioClip;



		// SFX ------------------------------------------------------------------
		var www_sfx_button_click = new WWW("file:///" + path + "/Sfx/sfx_button_click.ogg"); // Load the Audio Clip
		while (!www_sfx_button_click.isDone) yield return null;
		s_Audio.instance.sfx.sfx_button_click.clip = www_sfx_button_click.audioClip;

		var www_sfx_button_over = new WWW("file:///" + path + "/Sfx/sfx_button_over.ogg"); // Load the Audio Clip
		while (!www_sfx_button_over.isDone) yield return null;
		s_Audio.instance.sfx.sfx_button_over.clip = www_sfx_button_over.audioClip;


		// clip_task_panel is filled by fixed position: slot 0 takes the uncomplete sound and slot
		// 1 the complete sound.
		var www_sfx_task_uncomplete = new WWW("file:///" + path + "/Sfx/sfx_task_uncomplete.ogg"); // Load the Audio Clip
		while (!www_sfx_task_uncomplete.isDone) yield return null;
		s_Audio.instance.clips.clip_task_panel[0] = www_sfx_task_uncomplete.audioClip;

		var www_sfx_task_complete = new WWW("file:///" + path + "/Sfx/sfx_task_complete.ogg"); // Load the Audio Clip
		while (!www_sfx_task_complete.isDone) yield return null;
		s_Audio.instance.clips.clip_task_panel[1] = www_sfx_task_complete.audioClip;


		// Bird match files are numbered from 1, so slot i loads sfx_bird_match_{i+1}; slot 0 reads
		// sfx_bird_match_1.ogg.
		count = s_Audio.instance.clips.clip_bird_match.Length;
		for (int i = 0; i < count; i++)
		{
			var www = new WWW("file:///" + path + "/Sfx/sfx_bird_match_" + (i + 1).ToString() + ".ogg"); // Load the Audio Clip
			if (www != null)
			{
				while (!www.isDone) yield return null;
				s_Audio.instance.clips.clip_bird_match[i] = www.audioClip;
			}
		}

		// clip_object_move holds the bird sound at slot 0 and the general object sound at slot 1.
		var www_sfx_bird_move = new WWW("file:///" + path + "/Sfx/sfx_bird_move.ogg"); // Load the Audio Clip
		while (!www_sfx_bird_move.isDone) yield return null;
		s_Audio.instance.clips.clip_object_move[0] = www_sfx_bird_move.audioClip;

		var www_sfx_object_move = new WWW("file:///" + path + "/Sfx/sfx_object_move.ogg"); // Load the Audio Clip
		while (!www_sfx_object_move.isDone) yield return null;
		s_Audio.instance.clips.clip_object_move[1] = www_sfx_object_move.audioClip;


		// clip_object_pick takes eight files at slots 0 to 7 in this fixed order: bird, bomba,
		// fireworks, lightning, paint, hamburger, key, figure. Reordering these lines changes
		// which sound each slot holds.
		var www_sfx_bird_pick = new WWW("file:///" + path + "/Sfx/sfx_bird_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_bird_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[0] = www_sfx_bird_pick.audioClip;

		var www_sfx_bomba_pick = new WWW("file:///" + path + "/Sfx/sfx_bomba_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_bomba_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[1] = www_sfx_bomba_pick.audioClip;

		var www_sfx_fireworks_pick = new WWW("file:///" + path + "/Sfx/sfx_fireworks_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_fireworks_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[2] = www_sfx_fireworks_pick.audioClip;

		var www_sfx_lightning_pick = new WWW("file:///" + path + "/Sfx/sfx_lightning_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_lightning_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[3] = www_sfx_lightning_pick.audioClip;

		var www_sfx_paint_pick = new WWW("file:///" + path + "/Sfx/sfx_paint_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_paint_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[4] = www_sfx_paint_pick.audioClip;

		var www_sfx_hamburger_pick = new WWW("file:///" + path + "/Sfx/sfx_hamburger_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_hamburger_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[5] = www_sfx_hamburger_pick.audioClip;

		var www_sfx_key_pick = new WWW("file:///" + path + "/Sfx/sfx_key_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_key_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[6] = www_sfx_key_pick.audioClip;

		var www_sfx_figure_pick = new WWW("file:///" + path + "/Sfx/sfx_figure_pick.ogg"); // Load the Audio Clip
		while (!www_sfx_figure_pick.isDone) yield return null;
		s_Audio.instance.clips.clip_object_pick[7] = www_sfx_figure_pick.audioClip;


		// clip_object_loop uses its own order at slots 0 to 5: bird, key, bomba, fireworks,
		// lightning, paint. Key is slot 1 here but slot 6 in clip_object_pick.
		var www_sfx_bird_loop = new WWW("file:///" + path + "/Sfx/sfx_bird_loop.ogg"); // Load the Audio Clip
		while (!www_sfx_bird_loop.isDone) yield return null;
		s_Audio.instance.clips.clip_object_loop[0] = www_sfx_bird_loop.audioClip;

		var www_sfx_key_loop = new WWW("file:///" + path + "/Sfx/sfx_key_loop.ogg"); // Load the Audio Clip
		while (!www_sfx_key_loop.isDone) yield return null;
		s_Audio.instance.clips.clip_object_loop[1] = www_sfx_key_loop.audioClip;

		var www_sfx_bomba_loop = new WWW("file:///" + path + "/Sfx/sfx_bomba_loop.ogg"); // Load the Audio Clip
		while (!www_sfx_bomba_loop.isDone) yield return null;
		s_Audio.instance.clips.clip_object_loop[2] = www_sfx_bomba_loop.audioClip;

		var www_sfx_fireworks_loop = new WWW("file:///" + path + "/Sfx/sfx_fireworks_loop.ogg"); // Load the Audio Clip
		while (!www_sfx_fireworks_loop.isDone) yield return null;
		s_Audio.instance.clips.clip_object_loop[3] = www_sfx_fireworks_loop.audioClip;

		var www_sfx_lightning_loop = new WWW("file:///" + path + "/Sfx/sfx_lightning_loop.ogg"); // Load the Audio Clip
		while (!www_sfx_lightning_loop.isDone) yield return null;
		s_Audio.instance.clips.clip_object_loop[4] = www_sfx_lightning_loop.audioClip;

		var www_sfx_paint_loop = new WWW("file:///" + path + "/Sfx/sfx_paint_loop.ogg"); // Load the Audio Clip
		while (!www_sfx_paint_loop.isDone) yield return null;
		s_Audio.instance.clips.clip_object_loop[5] = www_sfx_paint_loop.audioClip;


		// Single effects like these replace the clip on the matching sfx entry in place.
		var www_sfx_bird_unbound = new WWW("file:///" + path + "/Sfx/sfx_bird_unbound.ogg"); // Load the Audio Clip
		while (!www_sfx_bird_unbound.isDone) yield return null;
		s_Audio.instance.sfx.sfx_bird_unbound.clip = www_sfx_bird_unbound.audioClip;

		var www_sfx_bomba_burn = new WWW("file:///" + path + "/Sfx/sfx_bomba_burn.ogg"); // Load the Audio Clip
		while (!www_sfx_bomba_burn.isDone) yield return null;
		s_Audio.instance.sfx.sfx_bomba_burn.clip = www_sfx_bomba_burn.audioClip;

		var www_sfx_bomba_exp = new WWW("file:///" + path + "/Sfx/sfx_bomba_exp.ogg"); // Load the Audio Clip
		while (!www_sfx_bomba_exp.isDone) yield return null;
		s_Audio.instance.sfx.sfx_bomba_exp.clip = www_sfx_bomba_exp.audioClip;


		// clip_boss holds the eat sound at slot 0 and the fall-asleep sound at slot 1.
		var www_sfx_boss_eat = new WWW("file:///" + path + "/Sfx/sfx_boss_eat.ogg"); // Load the Audio Clip
		while (!www_sfx_boss_eat.isDone) yield return null;
		s_Audio.instance.clips.clip_boss[0] = www_sfx_boss_eat.audioClip;

		var www_sfx_boss_fallasleep = new WWW("file:///" + path + "/Sfx/sfx_boss_fallasleep.ogg"); // Load the Audio Clip
		while (!www_sfx_boss_fallasleep.isDone) yield return null;
		s_Audio.instance.clips.clip_boss[1] = www_sfx_boss_fallasleep.audioClip;


		var www_sfx_cat_drop = new WWW("file:///" + path + "/Sfx/sfx_cat_drop.ogg"); // Load the Audio Clip
		while (!www_sfx_cat_drop.isDone) yield return null;
		s_Audio.instance.sfx.sfx_cat_drop.clip = www_sfx_cat_drop.audioClip;

		var www_sfx_cat_jump = new WWW("file:///" + path + "/Sfx/sfx_cat_jump.ogg"); // Load the Audio Clip
		while (!www_sfx_cat_jump.isDone) yield return null;
		s_Audio.instance.sfx.sfx_cat_jump.clip = www_sfx_cat_jump.audioClip;

		// Cat match files are 1-based like the bird ones, so slot 0 reads sfx_cat_match_1.ogg. The
		// count follows the clip_cat_match array length.
		count = s_Audio.instance.clips.clip_cat_match.Length;
		for (int i = 0; i < count; i++)
		{
			var www = new WWW("file:///" + path + "/Sfx/sfx_cat_match_" + (i + 1).ToString() + ".ogg"); // Load the Audio Clip
			if (www != null)
			{
				while (!www.isDone) yield return null;
				s_Audio.instance.clips.clip_cat_match[i] = www.audioClip;
			}
		}

		var www_sfx_cat_move = new WWW("file:///" + path + "/Sfx/sfx_cat_move.ogg"); // Load the Audio Clip
		while (!www_sfx_cat_move.isDone) yield return null;
		s_Audio.instance.sfx.sfx_cat_move.clip = www_sfx_cat_move.audioClip;


		var www_sfx_fireworks_exp = new WWW("file:///" + path + "/Sfx/sfx_fireworks_exp.ogg"); // Load the Audio Clip
		while (!www_sfx_fireworks_exp.isDone) yield return null;
		s_Audio.instance.sfx.sfx_fireworks_exp.clip = www_sfx_fireworks_exp.audioClip;

		var www_sfx_fireworks_target = new WWW("file:///" + path + "/Sfx/sfx_fireworks_target.ogg"); // Load the Audio Clip
		while (!www_sfx_fireworks_target.isDone) yield return null;
		s_Audio.instance.sfx.sfx_fireworks_target.clip = www_sfx_fireworks_target.audioClip;


		var www_sfx_lightning_exp = new WWW("file:///" + path + "/Sfx/sfx_lightning_exp.ogg"); // Load the Audio Clip
		while (!www_sfx_lightning_exp.isDone) yield return null;
		s_Audio.instance.sfx.sfx_lightning_exp.clip = www_sfx_lightning_exp.audioClip;

		// Lightning target files are also 1-based: sfx_lightning_target_1.ogg fills slot 0, and
		// the count follows the array length.
		count = s_Audio.instance.clips.clip_lightning_target.Length;
		for (int i = 0; i < count; i++)
		{
			var www = new WWW("file:///" + path + "/Sfx/sfx_lightning_target_" + (i + 1).ToString() + ".ogg"); // Load the Audio Clip
			if (www != null)
			{
				while (!www.isDone) yield return null;
				s_Audio.instance.clips.clip_lightning_target[i] = www.audioClip;
			}
		}


		var www_sfx_paint_exp = new WWW("file:///" + path + "/Sfx/sfx_paint_exp.ogg"); // Load the Audio Clip
		while (!www_sfx_paint_exp.isDone) yield return null;
		s_Audio.instance.sfx.sfx_paint_exp.clip = www_sfx_paint_exp.audioClip;

		var www_sfx_paint_drop = new WWW("file:///" + path + "/Sfx/sfx_paint_drop.ogg"); // Load the Audio Clip
		while (!www_sfx_paint_drop.isDone) yield return null;
		s_Audio.instance.sfx.sfx_paint_drop.clip = www_sfx_paint_drop.audioClip;



		// clip_finishlevel holds win at slot 0 and game over at slot 1.
		var www_sfx_win = new WWW("file:///" + path + "/Sfx/sfx_win.ogg"); // Load the Audio Clip
		while (!www_sfx_win.isDone) yield return null;
		s_Audio.instance.clips.clip_finishlevel[0] = www_sfx_win.audioClip;

		var www_sfx_gameover = new WWW("file:///" + path + "/Sfx/sfx_gameover.ogg"); // Load the Audio Clip
		while (!www_sfx_gameover.isDone) yield return null;
		s_Audio.instance.clips.clip_finishlevel[1] = www_sfx_gameover.audioClip;

		var www_sfx_gates = new WWW("file:///" + path + "/Sfx/sfx_gates.ogg"); // Load the Audio Clip
		while (!www_sfx_gates.isDone) yield return null;
		s_Audio.instance.sfx.sfx_gates.clip = www_sfx_gates.audioClip;

		var www_sfx_growup = new WWW("file:///" + path + "/Sfx/sfx_growup.ogg"); // Load the Audio Clip
		while (!www_sfx_growup.isDone) yield return null;
		s_Audio.instance.sfx.sfx_growup.clip = www_sfx_growup.audioClip;

		var www_sfx_nestling_open = new WWW("file:///" + path + "/Sfx/sfx_nestling_open.ogg"); // Load the Audio Clip
		while (!www_sfx_nestling_open.isDone) yield return null;
		s_Audio.instance.sfx.sfx_nestling_open.clip = www_sfx_nestling_open.audioClip;


		// clip_popup holds the open sound at slot 0 and the close sound at slot 1.
		var www_sfx_popup_open = new WWW("file:///" + path + "/Sfx/sfx_popup_open.ogg"); // Load the Audio Clip
		while (!www_sfx_popup_open.isDone) yield return null;
		s_Audio.instance.clips.clip_popup[0] = www_sfx_popup_open.audioClip;

		var www_sfx_popup_close = new WWW("file:///" + path + "/Sfx/sfx_popup_close.ogg"); // Load the Audio Clip
		while (!www_sfx_popup_close.isDone) yield return null;
		s_Audio.instance.clips.clip_popup[1] = www_sfx_popup_close.audioClip;


		var www_sfx_result_string = new WWW("file:///" + path + "/Sfx/sfx_result_string.ogg"); // Load the Audio Clip
		while (!www_sfx_result_string.isDone) yield return null;
		s_Audio.instance.sfx.sfx_result_string.clip = www_sfx_result_string.audioClip;

		// clip_result_task holds task win at slot 0 and task fail at slot 1.
		var www_sfx_result_task_win = new WWW("file:///" + path + "/Sfx/sfx_result_task_win.ogg"); // Load the Audio Clip
		while (!www_sfx_result_task_win.isDone) yield return null;
		s_Audio.instance.clips.clip_result_task[0] = www_sfx_result_task_win.audioClip;

		var www_sfx_result_task_fail = new WWW("file:///" + path + "/Sfx/sfx_result_task_fail.ogg"); // Load the Audio Clip
		while (!www_sfx_result_task_fail.isDone) yield return null;
		s_Audio.instance.clips.clip_result_task[1] = www_sfx_result_task_fail.audioClip;


		var www_sfx_start_game = new WWW("file:///" + path + "/Sfx/sfx_start_game.ogg"); // Load the Audio Clip
		while (!www_sfx_start_game.isDone) yield return null;
		s_Audio.instance.sfx.sfx_start_game.clip = www_sfx_start_game.audioClip;



		var www_sfx_wall_unblock = new WWW("file:///" + path + "/Sfx/sfx_wall_unblock.ogg"); // Load the Audio Clip
		while (!www_sfx_wall_unblock.isDone) yield return null;
		// clip_wall_destroy pairs unblock at slot 0 with destroy at slot 1. clip_figure below
		// pairs show at slot 0 with complete at slot 1.
		s_Audio.instance.clips.clip_wall_destroy[0] = www_sfx_wall_unblock.audioClip;

		var www_sfx_wall_destroy = new WWW("file:///" + path + "/Sfx/sfx_wall_destroy.ogg"); // Load the Audio Clip
		while (!www_sfx_wall_destroy.isDone) yield return null;
		s_Audio.instance.clips.clip_wall_destroy[1] = www_sfx_wall_destroy.audioClip;


		var www_sfx_figure_show = new WWW("file:///" + path + "/Sfx/sfx_figure_show.ogg"); // Load the Audio Clip
		while (!www_sfx_figure_show.isDone) yield return null;
		s_Audio.instance.clips.clip_figure[0] = www_sfx_figure_show.audioClip;

		var www_sfx_figure_complete = new WWW("file:///" + path + "/Sfx/sfx_figure_complete.ogg"); // Load the Audio Clip
		while (!www_sfx_figure_complete.isDone) yield return null;
		s_Audio.instance.clips.clip_figure[1] = www_sfx_figure_complete.audioClip;


		var www_sfx_energyblock_match = new WWW("file:///" + path + "/Sfx/sfx_energyblock_match.ogg"); // Load the Audio Clip
		while (!www_sfx_energyblock_match.isDone) yield return null;
		s_Audio.instance.sfx.sfx_energyblock_match.clip = www_sfx_energyblock_match.audioClip;

		var www_sfx_seanestling_escape = new WWW("file:///" + path + "/Sfx/sfx_seanestling_escape.ogg"); // Load the Audio Clip
		while (!www_sfx_seanestling_escape.isDone) yield return null;
		s_Audio.instance.sfx.sfx_seanestling_escape.clip = www_sfx_seanestling_escape.audioClip;


		var www_sfx_fire_defeat = new WWW("file:///" + path + "/Sfx/sfx_fire_defeat.ogg"); // Load the Audio Clip
		while (!www_sfx_fire_defeat.isDone) yield return null;
		s_Audio.instance.sfx.sfx_fire_defeat.clip = www_sfx_fire_defeat.audioClip;

		var www_sfx_chest_diggin = new WWW("file:///" + path + "/Sfx/sfx_chest_diggin.ogg"); // Load the Audio Clip
		while (!www_sfx_chest_diggin.isDone) yield return null;
		s_Audio.instance.sfx.sfx_chest_diggin.clip = www_sfx_chest_diggin.audioClip;


		var www_sfx_snowman_build = new WWW("file:///" + path + "/Sfx/sfx_snowman_build.ogg"); // Load the Audio Clip
		while (!www_sfx_snowman_build.isDone) yield return null;
		s_Audio.instance.sfx.sfx_snowman_build.clip = www_sfx_snowman_build.audioClip;

		var www_sfx_snowman_complete = new WWW("file:///" + path + "/Sfx/sfx_snowman_complete.ogg"); // Load the Audio Clip
		while (!www_sfx_snowman_complete.isDone) yield return null;
		s_Audio.instance.sfx.sfx_snowman_complete.clip = www_sfx_snowman_complete.audioClip;

		var www_sfx_lifts = new WWW("file:///" + path + "/Sfx/sfx_lifts.ogg"); // Load the Audio Clip
		while (!www_sfx_lifts.isDone) yield return null;
		s_Audio.instance.sfx.sfx_lifts.clip = www_sfx_lifts.audioClip;


		var www_sfx_message = new WWW("file:///" + path + "/Sfx/sfx_message.ogg"); // Load the Audio Clip
		while (!www_sfx_message.isDone) yield return null;
		s_Audio.instance.sfx.sfx_message.clip = www_sfx_message.audioClip;

		// Dialog sounds are zero-based, unlike the match and target sets, so slot 0 reads
		// sfx_dialog_0.ogg. The count follows the clip_dialog_panel array length.
		count = s_Audio.instance.clips.clip_dialog_panel.Length;
		for (int i = 0; i < count; i++)
		{
			var www = new WWW("file:///" + path + "/Sfx/sfx_dialog_" + i.ToString() + ".ogg"); // Load the Audio Clip
			if (www != null)
			{
				while (!www.isDone) yield return null;
				s_Audio.instance.clips.clip_dialog_panel[i] = www.audioClip;
			}
		}



		// Reached only after every request above has finished, so the next scene starts with all
		// slots filled from disk. Until then this scene stays up for as many frames as the reads
		// take.
		SceneManager.LoadScene("ChangeResolution");
	}
}
