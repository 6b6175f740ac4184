using UnityEngine;

/// <summary>
/// The level's task popup: the main mission and the gold task. Opened at level start, where its
/// close lets the level begin, and from the task button, where it only closes. isPopupNow runs 1
/// opening, 2 open, 3 closing, 0 closed; a click while it is 2 closes it (s_Common.CheckInputClick).
/// </summary>
public class s_Popup : MonoBehaviour {

	public static s_Popup instance = null;

	public Animator anim;
	public GameObject mainTaskObj;
	public GameObject task1Obj;
	public s_Button sBtnClose;

	private bool startLevel = false;
	private bool textsAssigned = false;

	/// <summary>
	/// The mission text of the level, indexed as s_Game_GUI's task_main_icons, or by missionKind for
	/// a figure mission.
	/// </summary>
	public static txt_Text GetMissionText(txt_Text[] iMain, txt_Text[] iFigures) {
		s_LevelOptions sLevOpt = s_Level.instance.sLevOpt;
		switch (sLevOpt.mission) {
		case TMission.Nestlings: return iMain[1];
		case TMission.SeaNestlings: return iMain[2];
		case TMission.Fire: return iMain[3];
		case TMission.Boxes: return iMain[4];
		case TMission.Boss: return iMain[5];
		case TMission.Snowman: return iMain[6];
		case TMission.Figure: return iFigures[sLevOpt.missionKind];
		}
		return iMain[0];
	}

	/// <summary>
	/// iStartLevel is true for the popup that opens the level; its close then shows the game panel.
	/// </summary>
	public void Open(bool iStartLevel) {
		instance = this;
		this.startLevel = iStartLevel;
		gameObject.SetActive(true);
		// The texts stay the same for the whole level; AssignText would shift them again each time.
		if (!this.textsAssigned) {
			s_Text.AssignText(this.mainTaskObj, GetMissionText(s_Text.popup_task_main, s_Text.popup_task_figures));
			s_Text.AssignText(this.task1Obj, s_Text.GetTask1Text());
			this.sBtnClose.AssignButton(s_Text.msg_button_continue, gameObject);
			this.textsAssigned = true;
		}
		anim.Play("popup_open");
		s_Common.isPopupNow = 1;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_popup, s_Audio.instance.clips.clip_popup[0]);
	}

	public void Close() {
		anim.Play("popup_close");
		s_Common.isPopupNow = 3;
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_popup, s_Audio.instance.clips.clip_popup[1]);
	}

	/// <summary>
	/// Called when the open animation ends; a running tutorial step may wait for the open popup.
	/// </summary>
	public void OpenEvent() {
		s_Common.isPopupNow = 2;
		s_Tutorial.CheckForTutorialAction(TTutorialAction.PopupOpened);
	}

	public void CloseEvent() {
		s_Common.isPopupNow = 0;
		gameObject.SetActive(false);
		if (this.startLevel) {
			this.startLevel = false;
			s_Game_GUI.instance.ShowPanel();
		}
	}

}
