/*
 * This runs the map scene's transitions: Start plays the fade-in, and its FinishFadeIn event
 * clears isMapFadeNow and runs the tutorial check. GoTo and ExitToMenu store a target scene, play
 * a camera move and the fade-out, and the FinishFadeOut event then loads that scene. If anim is
 * missing, the scene changes at once.
 */
using UnityEngine;

public class s_Map_Fade : MonoBehaviour 
{
	public static s_Map_Fade instance;

	public Animation anim;

	private int newLocation;
	private string newScene = string.Empty;

	// Use this for initialization
	void Start () 
	{
		instance = this;
		anim.Play("map_fade_in");

		s_Common.isMapFadeNow = (int)TFadeNow.On;
	}

	// Go To New Location
	public void GoTo(string iNewScene)
	{
		// Stored because FinishFadeOut, called later by the animation, reads it to know which
		// scene to load.
		newScene = iNewScene;

		// Look At
		Animation camAnim = Camera.main.GetComponent<Animation>();
		if (camAnim != null) camAnim.Play("map_start_level_0");

		// Animation
		if (anim != null)
		{
			anim.Play("loading_fade_out");
			s_Common.isMapFadeNow = (int)TFadeNow.On;
		}
		else s_Loading.ChangeScene(newScene);
	}

	// Exit To Menu
	public void ExitToMenu()
	{
		newScene = "MainMenu";

		// Look At
		Animation camAnim = Camera.main.GetComponent<Animation>();
		if (camAnim != null) camAnim.Play("map_goto_menu");

		// Animation
		if (anim != null)
		{
			anim.Play("loading_fade_out");
			s_Common.isMapFadeNow = (int)TFadeNow.On;
		}
		else s_Loading.ChangeScene(newScene);
	}

	// Finish Fade In
	public void FinishFadeIn()
	{
		s_Common.isMapFadeNow = (int)TFadeNow.Off;
		s_Tutorial.CheckForTutorial();
	}

	// Finish Fade Out
	public void FinishFadeOut()
	{
		s_Common.isMapFadeNow = (int)TFadeNow.Off;
		s_Loading.ChangeScene(newScene);
	}
}
