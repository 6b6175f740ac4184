using UnityEngine;

/// <summary>
/// The level's result window, won or lost. A win settles the gold task, saves the level's medal,
/// score and time and checks the awards. isResultMessageNow runs 1 opening, 2 open, and stays set
/// until the next scene loads; the Menu and Replay buttons (s_Button, owner "ResultMessage") leave.
/// </summary>
public class s_ResultMessage : MonoBehaviour {

	public Animator anim;
	public GameObject titleObj;
	public GameObject mainTaskObj;
	public GameObject mainStateObj;
	public GameObject task1Obj;
	public GameObject task1StateObj;
	/// <summary>
	/// Index 0 the medal of a passed level, 1 the gold medal of a completed gold task.
	/// </summary>
	public GameObject[] medals;
	public s_Button sBtnMenu;
	public s_Button sBtnReplay;

	private bool win;

	/// <summary>
	/// Only the first call counts: a turn can win and then find the board full, or win twice.
	/// </summary>
	public void Open(bool iWin) {
		if (s_Common.isResultMessageNow != 0)
			return;
		this.win = iWin;
		s_Common.isResultMessageNow = 1;
		s_Common.isFinishLevelNow = 1;
		s_Audio.instance.StopAllLoopedSounds();
		int medal = 0;
		if (iWin) {
			// Settles the gold task now that the level is over.
			s_Game_GUI.instance.UpdatePanelTask1(true);
			medal = 1;
			if (s_Player.task1state == 2)
				medal = 2;
			SaveLevelResult(medal);
			s_Awards.CheckForNewAwards();
		}
		// Saved on a loss too, for the award counters of the level.
		s_Player.Save();

		gameObject.SetActive(true);
		if (iWin)
			s_Text.AssignText(this.titleObj, s_Text.result_award);
		else
			s_Text.AssignText(this.titleObj, s_Text.result_gameover);
		s_Text.AssignText(this.mainTaskObj, s_Popup.GetMissionText(s_Text.result_tasks_main, s_Text.result_task_figures));
		if (iWin)
			s_Text.AssignText(this.mainStateObj, s_Text.result_task_completed);
		else if (s_Level.instance.sLevOpt.mission == TMission.Boss)
			s_Text.AssignText(this.mainStateObj, s_Text.result_boss_not_defeated);
		else
			s_Text.AssignText(this.mainStateObj, s_Text.result_task_uncompleted);
		s_Text.AssignText(this.task1Obj, s_Text.GetTask1Text());
		if (iWin && s_Player.task1state == 2)
			s_Text.AssignText(this.task1StateObj, s_Text.result_task_completed);
		else
			s_Text.AssignText(this.task1StateObj, s_Text.result_task_uncompleted);
		int nCount = this.medals.Length;
		for (int i = 0; i < nCount; i++)
			this.medals[i].SetActive(i == medal - 1);
		this.sBtnMenu.AssignButton(s_Text.result_button_continue, gameObject);
		this.sBtnReplay.AssignButton(s_Text.igm_button_restart, gameObject);

		anim.Play("result_open");
		if (iWin)
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_finishlevel, s_Audio.instance.clips.clip_finishlevel[0]);
		else
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_finishlevel, s_Audio.instance.clips.clip_finishlevel[1]);
	}

	/// <summary>
	/// Keeps the best medal of the level (1 passed, 2 gold task done), which also opens the next
	/// level on the map, adds the level score, and keeps the best time of a timed award level.
	/// </summary>
	private void SaveLevelResult(int iMedal) {
		int lev = s_Player.level;
		if (s_Player.levels[lev] < iMedal)
			s_Player.levels[lev] = iMedal;
		s_Player.score += s_Player.levelScore;
		// Row 0 of award2values lists the one-based numbers of the timed levels.
		int roCount = s_Awards.award2values.GetLength(1);
		for (int i = 0; i < roCount; i++) {
			if (s_Awards.award2values[0, i] == lev + 1 && s_Player.levelTime < s_Player.award_LevelsTime[i])
				s_Player.award_LevelsTime[i] = s_Player.levelTime;
		}
	}

	/// <summary>
	/// Called when the open animation ends; the buttons take clicks from here on.
	/// </summary>
	public void OpenEvent() {
		s_Common.isResultMessageNow = 2;
		if (this.win)
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_result_task, s_Audio.instance.clips.clip_result_task[s_Player.task1state == 2 ? 0 : 1]);
	}

}
