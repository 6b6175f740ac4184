using UnityEngine;

/// <summary>
/// The options window: music and sound trackbars, fullscreen, cursor and tutorial checkboxes (each
/// applies and stores its own value) and the Credits button. Opened by activating its object;
/// isOptionsNow runs 1 opening, 2 open, 3 closing, 0 closed. Closing saves the settings.
/// </summary>
public class s_Options : MonoBehaviour {

	public static s_Options instance = null;

	public Animator anim;
	public GameObject titleObj;
	public GameObject musicTitleObj;
	public GameObject sfxTitleObj;
	public GameObject tutorialTitleObj;
	public GameObject fullscreenTitleObj;
	public GameObject cursorTitleObj;
	public s_CheckBox cbFullscreen;
	public s_CheckBox cbCursor;
	public s_CheckBox cbTutorial;
	public s_Button sBtnCredits;

	/// <summary>
	/// Captions are set once, after the buttons' own Awake.
	/// </summary>
	void Start() {
		s_Text.AssignText(this.titleObj, s_Text.Options_Title);
		s_Text.AssignText(this.musicTitleObj, s_Text.Options_Music_Volume);
		s_Text.AssignText(this.sfxTitleObj, s_Text.Options_SoundFx_Volume);
		s_Text.AssignText(this.tutorialTitleObj, s_Text.Options_Tutorial);
		s_Text.AssignText(this.fullscreenTitleObj, s_Text.Options_Fullscreen);
		s_Text.AssignText(this.cursorTitleObj, s_Text.Options_Cursor);
		this.sBtnCredits.AssignButton(s_Text.Options_Credits_button, gameObject);
	}

	/// <summary>
	/// The trackbars read their values in their own OnEnable. The animation runs in unscaled time,
	/// as the pause menu opens the options with the game stopped.
	/// </summary>
	void OnEnable() {
		instance = this;
		this.cbFullscreen.IsChecked = s_SaveData.fullscreen;
		this.cbCursor.IsChecked = s_SaveData.cursor;
		this.cbTutorial.IsChecked = s_SaveData.tutorial;
		anim.updateMode = AnimatorUpdateMode.UnscaledTime;
		anim.Play("options_open");
		s_Common.isOptionsNow = 1;
	}

	public void Close() {
		anim.Play("options_close");
		s_Common.isOptionsNow = 3;
		s_SaveData.SaveCommonData();
	}

	public void OpenEvent() {
		s_Common.isOptionsNow = (int)TOptionsNow.On;
	}

	public void CloseEvent() {
		s_Common.isOptionsNow = 0;
		gameObject.SetActive(false);
	}

}
