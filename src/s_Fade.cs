/*
 * Screen fade that can also switch scenes. ChangeScene stores the target and starts a fade-out,
 * and OnHide then passes any pending scene to s_Loading. OnShow clears the pending scene.
 * s_Common.isFadeNow is 1 while a fade runs.
 */
using UnityEngine;

public class s_Fade : MonoBehaviour {

	public static s_Fade instance;

	public GameObject fade_rect;
	public Animator anim;

	private bool fadeInAfterLoading;

	private static string newScene = string.Empty;
	
	public static void ChangeScene(string iNewScene, string iSpeed, bool iFadeInAfterLoading) {
		newScene = iNewScene;
		s_Common.instance.sFade.FadeOut(iSpeed);
		s_Common.instance.sFade.fadeInAfterLoading = iFadeInAfterLoading;
	}

	public void FadeIn(string iSpeed)
	{
		s_Common.isFadeNow = 1;
		anim.Play("Fade_in_"+iSpeed);
	}

	public void FadeOut(string iSpeed)
	{
		s_Common.isFadeNow = 1;
		anim.Play("Fade_out_"+iSpeed);
	}

	public void OnShow() 
	{
		newScene = string.Empty;
		s_Common.isFadeNow = 0;
	}
	
	public void OnHide()
	{
		GameObject goScenes = GameObject.Find("Scenes");
		if (goScenes != null) {
			s_StoryCommon sStory = goScenes.GetComponent<s_StoryCommon>();
			if (sStory != null)
			{
				sStory.CloseStory();
			}
		}

		if (newScene!=string.Empty) 
		{
			s_Loading.ChangeScene(newScene);

		} else {
			s_Common.isFadeNow = 0;			
		}

		// Without a fade-in after loading, the flag is cleared even when a scene load was started.
		if (!fadeInAfterLoading) {
			s_Common.isFadeNow = 0;
		}

		Time.timeScale = 1f;
	}
}
