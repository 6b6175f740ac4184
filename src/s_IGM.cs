/*
 * Pause menu. Open labels its five buttons, plays the open animation, pauses audio and sets
 * Time.timeScale to 0; Close restores time and audio first. The buttons either leave through
 * s_Fade (to replay the active scene, open the map or go to the main menu) or show the options
 * object of the parent s_Game_GUI. s_Common.isIgmNow goes 1, 2, 3, 0 through Open, OpenEvent,
 * Close and CloseEvent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class s_IGM : MonoBehaviour {

	public static s_IGM instance = null;

	public s_Button sButtonContinue;
	public s_Button sButtonReplay;
	public s_Button sButtonOptions;
	public s_Button sButtonMap;
	public s_Button sButtonMenu;

	public void InitializeIGM() {
		this.sButtonContinue.AssignButton(s_Text.igm_button_continue,this.gameObject);
		this.sButtonReplay.AssignButton(s_Text.igm_button_restart,this.gameObject);
		this.sButtonOptions.AssignButton(s_Text.igm_button_options,this.gameObject);
		this.sButtonMap.AssignButton(s_Text.igm_button_map,this.gameObject);
		this.sButtonMenu.AssignButton(s_Text.igm_button_menu,this.gameObject);
	}

	void Start() {
		instance = this;
	}

	public void Open() {
		Animator anim = GetComponent<Animator>();
		anim.Play("igm_open");
		// Applies the first animation step now, before time is stopped below.
		anim.Update(Time.deltaTime);
		this.InitializeIGM();
		s_Common.isIgmNow = 1;
		s_Audio.instance.Pause(true);
		Time.timeScale = 0f;
	}

	public void Close() {
		Time.timeScale = 1f;
		Animator anim = GetComponent<Animator>();
		anim.Play("igm_close");
		s_Common.isIgmNow = 3;
		s_Audio.instance.Pause(false);
	}

	public void OpenEvent() {
		s_Common.isIgmNow = 2;
	}

	public void CloseEvent() {
		s_Common.isIgmNow = 0;
	}

	public void Replay() {
		string levScene = SceneManager.GetActiveScene().name;
		s_Fade.ChangeScene(levScene,"middle",false);
		// The state is cleared at once because this path leaves the menu without going through
		// Close.
		s_Common.isIgmNow = 0;
	}

	public void Options() {
		s_Game_GUI sGUI = GetComponentInParent<s_Game_GUI>();
		if (sGUI != null) {
			sGUI.optionsObj.SetActive(true);
		}
	}

	public void Map() {
		s_Fade.ChangeScene("Map","middle",false);
		s_Common.isIgmNow = 0;
	}

	public void Menu() {
		s_Fade.ChangeScene("MainMenu","middle",false);
		s_Common.isIgmNow = 0;
	}

}
