/*
 * This runs the main menu's fades: Play starts the fade-out, camera and GUI-hide animations and
 * the start sound, and the FinishFadeOut animation event then loads the next scene. Quit plays a
 * fade whose event calls FinishQuitFade to close the application. isMMFadeNow is set On from Start
 * and by Play, and FinishFadeOut or s_MM_GUI.FinishShowAnimEvent sets it Off.
 */
using UnityEngine;

public class s_MM_Fade : MonoBehaviour 
{
	public static s_MM_Fade instance;

	public Animation anim;

	private int newLocation;

	// Use this for initialization
	void Start () 
	{
		instance = this;

		s_Common.isMMFadeNow = (int)TFadeNow.On;
	}

	// Go To New Location
	public void Play()
	{
		// Animation
		if (anim != null)
		{
			anim.Play("mm_fade_out");
			s_Common.isMMFadeNow = (int)TFadeNow.On;
		}
		else s_Loading.ChangeScene("Map");

		Animation camAnim = Camera.main.GetComponent<Animation>();
		if (camAnim != null) camAnim.Play("mm_camera_play");

		GameObject go = GameObject.Find("MM_GUI");
		if (go != null)
		{
			Animation animT = go.GetComponent<Animation>();
			if (animT != null) animT.Play("mm_gui_hide");
		}

		// Sfx
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_start_game);
	}

	// Finish Fade In
	public void FinishFadeIn()
	{
		s_MM_GUI.instance.anim.Play("mm_gui_show");
	}

	// Finish Fade Out
	public void FinishFadeOut()
	{
		s_Common.isMMFadeNow = (int)TFadeNow.Off;

		// A positive entry for the first level goes to the map; otherwise the intro story scene
		// loads.
		if (s_Player.levels[0] > 0)
		{
			s_Loading.ChangeScene("Map");
		}
		else s_Loading.ChangeScene("Story_intro");
	}

	// Quit
	public void Quit()
	{
		anim.Play("mm_quit_fade");
	}

	// Finish Quit Fade
	public void FinishQuitFade()
	{
		Application.Quit();
	}
}
