/*
 * Runs a story video screen. Start sets s_Common.isStoryNow to 1 and assigns the skip button text,
 * Update keeps the cursor on the mouse and handles hover and clicks on buttons, and CloseStory
 * resets the flag to 0 and stops any intro or outro sound still present.
 */
using UnityEngine;

public class s_StoryCommon : MonoBehaviour {
	public TStoryKind kind;
	
	public s_Button skipBtn;
	
	public static bool isAfterOutro = false;

	void Start () {
		s_Common.isStoryNow = 1;

		skipBtn.AssignButton(s_Text.video_skip, gameObject);
	}
	
	void Update() {
		CheckInputVideo();
	}
	
	private void CheckInputVideo() {
		Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		s_Cursor.instance.UpdatePosition(mousePos);

		RaycastHit2D[] hits = Physics2D.RaycastAll(mousePos, Vector2.zero);
		
		foreach (RaycastHit2D hit in hits)
		{
			Transform go = hit.transform;
			if (go != null) {
				if (go.CompareTag("Button")) {
					s_Button button = go.GetComponent<s_Button>();
					button.LightUp();
					if (Input.GetButtonDown("Fire1")) {
						button.OnClick();
					}
					// Only the first hit tagged Button is lit or clicked each frame.
					break;
				}
			}
		}
	}
	
	public void CloseStory() {
		s_Common.isStoryNow = 0;
		// Unity's object test is false once an instance is destroyed, so only a live scene's sound
		// is stopped.
		if (s_Intro.instance) s_Intro.instance.sfx.Stop();
		if (s_Outro.instance) s_Outro.instance.sfx.Stop();
	}
}
